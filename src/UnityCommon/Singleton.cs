/*
 * Gives one shared T per type argument, made by new T() on the first Instance call and reused
 * after that.
 */
namespace UnityCommon
{
    public static class Singleton<T> where T : class, new()
    {
        private static T s_instance;

        public static T Instance()
        {
            if (s_instance == null)
            {
                s_instance = new T();
            }
            return s_instance;
        }
    }
}
