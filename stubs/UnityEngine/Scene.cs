// Stand-in for the Unity engine's scene: objects, components, behaviours and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void DestroyImmediate(Object obj)
        {
            // Only GameObjects can be passed here, because the argument is cast. Unity also
            // destroys a component that is given alone.
            var gameObject = (GameObject)obj;
            gameObject.transform.SetParent(null, true);
            GameObject.s_scene.Remove(gameObject);
            foreach (var child in gameObject.transform.m_children.ToArray())
            {
                DestroyImmediate(child.gameObject);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        private List<IEnumerator> m_routines = new List<IEnumerator>();
        private List<float> m_waits = new List<float>();

        public void StartCoroutine(IEnumerator routine)
        {
            Step(routine);
        }

        public void StopAllCoroutines()
        {
            m_routines.Clear();
            m_waits.Clear();
        }

        private void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                m_routines.Add(routine);
                var wait = routine.Current as WaitForSeconds;
                m_waits.Add(wait != null ? wait.m_seconds : 0);
            }
        }

        internal void RunCoroutines(float deltaTime)
        {
            var routines = m_routines.ToArray();
            var waits = m_waits.ToArray();
            StopAllCoroutines();
            for (int i = 0; i < routines.Length; ++i)
            {
                if (waits[i] - deltaTime > 0)
                {
                    m_routines.Add(routines[i]);
                    m_waits.Add(waits[i] - deltaTime);
                }
                else
                {
                    Step(routines[i]);
                }
            }
        }
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition;

        // World position: the parent's position plus the local offset.
        public Vector3 position
        {
            // Only translation is applied here. Unity's world position also takes in the parents'
            // rotation and scale.
            get { return m_parent == null ? m_localPosition : m_parent.position + m_localPosition; }
            set { m_localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = parent;
            if (parent != null)
            {
                parent.m_children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> s_scene = new List<GameObject>();
        internal List<Component> m_components = new List<Component>();
        private bool m_active = true;

        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            s_scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return m_active && (transform.m_parent == null || transform.m_parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            m_active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            m_components.Add(component);
            // Only Awake is called, and it is called even on an inactive object. Unity also calls
            // OnEnable, defers both for inactive objects, and calls Start before the first Update.
            Call(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return m_components.OfType<T>().ToArray();
        }

        // Self and descendants, skipping inactive objects.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (m_active)
            {
                found.AddRange(m_components.OfType<T>());
                foreach (var child in transform.m_children)
                {
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>());
                }
            }
            return found.ToArray();
        }

        // Calls the method, whatever its access, on each component that has one.
        public void SendMessage(string method, object value = null)
        {
            foreach (var component in m_components.ToArray())
            {
                Call(component, method, value);
            }
        }

        private static void Call(Component component, string method, object value)
        {
            var info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A component without the method is skipped silently. Unity's SendMessage by default
            // logs an error when no component receives it.
            if (info != null)
            {
                info.Invoke(component, info.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public static GameObject Find(string name)
        {
            // Inactive objects are found too, while Unity's GameObject.Find returns only active
            // ones.
            return s_scene.FirstOrDefault(o => o.name == name);
        }
    }
}
