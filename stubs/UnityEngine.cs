// Stand-in for the Unity engine, which hosts this plug-in and is not rebuilt: only the members that
// src/ calls. Whoever plays Unity's part (the example, a test) sets Time's values and the key
// pressed in the current frame, and stops its frame loop once Application.Quit has been called.
namespace UnityEngine
{
    public class MonoBehaviour
    {
        // No scenes load here, so every object already outlives them.
        public static void DontDestroyOnLoad(MonoBehaviour target) { }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute { }

    public static class Debug
    {
        public static void Log(object message) {
            System.Console.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float realtimeSinceStartup;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        /// <summary>The key pressed in the current frame, None when no key was.</summary>
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key) {
            return key == keyDown;
        }
    }

    public static class Application
    {
        /// <summary>Set by Quit: the game asked to quit. The process goes on.</summary>
        public static bool quitRequested;

        public static void Quit() {
            quitRequested = true;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}
