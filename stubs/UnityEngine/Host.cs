// Stand-in for the Unity engine's player loop, input, logging and gizmos; the host (the example
// and the tests) sets the platform, the play mode and key presses, and runs the frames.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer,
        Android,
    }

    public enum KeyCode
    {
        None,
        Return,
        Escape,
        Space,
    }

    public static class Application
    {
        public static bool isPlaying = true;
        public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
    }

    public static class Input
    {
        public static bool anyKeyDown;
    }

    public class Event
    {
        public static Event current;
        public bool isKey;
        public KeyCode keyCode;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.Out.WriteLine(format, args);
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
            Debug.LogFormat("DrawSphere {0} {1}", center, radius);
        }
    }

    public static class PlayerLoop
    {
        // One engine frame: Update, then coroutines, then OnGUI; a key press lasts one frame.
        public static void RunFrame(float deltaTime)
        {
            var active = GameObject.s_scene.Where(o => o.activeInHierarchy).ToArray();
            foreach (var gameObject in active)
            {
                gameObject.SendMessage("Update");
            }
            foreach (var behaviour in active.SelectMany(o => o.GetComponents<MonoBehaviour>()))
            {
                behaviour.RunCoroutines(deltaTime);
            }
            foreach (var gameObject in active)
            {
                gameObject.SendMessage("OnGUI");
            }
            Input.anyKeyDown = false;
            Event.current = null;
        }
    }
}
