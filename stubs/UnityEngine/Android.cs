// Stand-in for the Java side of an Android device: each call prints its class, method and
// arguments; no Java runs here, so calls that return a value return the default.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected string m_className;

        internal AndroidJavaObject(string className)
        {
            m_className = className;
        }

        protected void Print(string method, object[] args)
        {
            Debug.LogFormat("{0}.{1}({2})", m_className, method, string.Join(", ", args));
        }

        public void Call(string methodName, params object[] args)
        {
            Print(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return default(T);
        }

        /// <summary>
        /// Gives a new object named after the class and field, so only a T of AndroidJavaObject
        /// casts. Unity reads the Java static field instead.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            Print(fieldName, new object[0]);
            return (T)(object)new AndroidJavaObject(m_className + "." + fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return default(T);
        }
    }

    public class AndroidJavaProxy
    {
        private string m_javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            m_javaInterface = javaInterface;
        }

        public override string ToString()
        {
            return m_javaInterface;
        }
    }
}
