// Stands in for the Unity engine, which these machines lack: the player's frame loop, input, time,
// application and screen. It draws and plays nothing; it lets the game's code run.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The player's frame loop. Each Frame sets Time.deltaTime, calls Start once, then Update,
    /// LateUpdate, OnGUI for each input event and once more to repaint, then OnRenderObject on the
    /// enabled behaviours of live objects, and last carries out the delayed destroys.
    /// </summary>
    public static class EngineLoop
    {
        class PendingDestroy
        {
            public Object Target;
            public float Time;
        }

        static readonly List<GameObject> sObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        static readonly List<Object> sKept = new List<Object>();
        static readonly List<PendingDestroy> sDestroys = new List<PendingDestroy>();
        static readonly List<Event> sNextEvents = new List<Event>();
        static bool sNextClick;
        static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

        internal static void Add(GameObject obj)
        {
            sObjects.Add(obj);
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            sBehaviours.Add(behaviour);
        }

        internal static void Keep(Object obj)
        {
            sKept.Add(obj is Component ? ((Component)obj).gameObject : obj);
        }

        internal static T Find<T>() where T : Object
        {
            foreach (MonoBehaviour behaviour in sBehaviours)
            {
                if (behaviour && behaviour is T)
                    return (T)(object)behaviour;
            }
            return null;
        }

        internal static void DestroyLater(Object obj, float t)
        {
            sDestroys.Add(new PendingDestroy { Target = obj, Time = t });
        }

        /// <summary>
        /// A key pressed in the next frame: an OnGUI KeyDown event, and Input.GetKeyUp for the key.
        /// </summary>
        public static void PressKey(KeyCode key, char character)
        {
            sNextEvents.Add(new Event { type = EventType.KeyDown, keyCode = key, character = character });
        }

        /// <summary>
        /// A left click released at point, in screen coordinates, in the next frame.
        /// </summary>
        public static void Click(Vector2 point)
        {
            Input.mousePosition = new Vector3(point.x, point.y, 0f);
            sNextClick = true;
        }

        public static void Frame()
        {
            Time.deltaTime = 1f / 60f;
            Time.frameCount++;
            List<Event> events = new List<Event>(sNextEvents);
            sNextEvents.Clear();
            Input.keysUp.Clear();
            foreach (Event e in events)
                Input.keysUp.Add(e.keyCode);
            Input.mouseUp = sNextClick;
            sNextClick = false;

            sBehaviours.RemoveAll(b => !b);
            MonoBehaviour[] behaviours = sBehaviours.ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            CallAll(behaviours, "Update");
            CallAll(behaviours, "LateUpdate");
            events.Add(new Event { type = EventType.Repaint });
            foreach (Event e in events)
            {
                Event.current = e;
                CallAll(behaviours, "OnGUI");
            }
            Graphics.MeshesDrawn = 0;
            CallAll(behaviours, "OnRenderObject");

            foreach (PendingDestroy pending in sDestroys.ToArray())
            {
                pending.Time -= Time.deltaTime;
                if (pending.Time <= 0f)
                {
                    sDestroys.Remove(pending);
                    Object.DestroyImmediate(pending.Target);
                }
            }
        }

        /// <summary>
        /// Runs frames until the condition holds or the frame count is reached; true when it held.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, int frames)
        {
            for (int i = 0; i < frames && !condition(); i++)
                Frame();
            return condition();
        }

        /// <summary>
        /// Destroys the objects that DontDestroyOnLoad did not keep.
        /// </summary>
        internal static void LoadLevel()
        {
            foreach (GameObject obj in sObjects.ToArray())
            {
                if (obj && ReferenceEquals(obj.transform.parent, null) && !sKept.Contains(obj))
                    Object.DestroyImmediate(obj);
            }
            sObjects.RemoveAll(o => !o);
        }

        /// <summary>
        /// Destroys every object, kept ones too, and drops pending input and destroys.
        /// </summary>
        public static void Reset()
        {
            sKept.Clear();
            LoadLevel();
            sBehaviours.Clear();
            sDestroys.Clear();
            sNextEvents.Clear();
            sNextClick = false;
            Application.loadedLevel = 0;
        }

        static bool Runs(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.enabled;
        }

        static void CallAll(MonoBehaviour[] behaviours, string method)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Runs(behaviour))
                    Call(behaviour, method);
            }
        }

        // As Unity does, only the most derived declaration of the method is called, private or not.
        static void Call(MonoBehaviour behaviour, string method)
        {
            Type type = behaviour.GetType();
            string key = type.FullName + "." + method;
            MethodInfo info;
            if (!sMethods.TryGetValue(key, out info))
            {
                for (Type t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                sMethods[key] = info;
            }
            if (info == null)
                return;
            try
            {
                info.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.ToString());
            }
        }
    }

    public static class Input
    {
        internal static readonly List<KeyCode> keysUp = new List<KeyCode>();
        internal static bool mouseUp;
        public static Vector3 mousePosition = Vector3.zero;

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }
    }

    public enum EventType
    {
        KeyDown,
        Repaint
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    public class Event
    {
        public static Event current;
        public EventType type;
        public KeyCode keyCode;
        public char character;
    }

    public static class Time
    {
        public static float deltaTime;
        public static int frameCount;
    }

    public static class Application
    {
        public static string dataPath = string.Empty;
        public static string persistentDataPath = string.Empty;
        public static int loadedLevel;

        public static void LoadLevel(int index)
        {
            EngineLoop.LoadLevel();
            loadedLevel = index;
        }
    }

    public static class Screen
    {
        public static bool fullScreen = true;
        public static bool showCursor = true;
        public static int width = 1024;
        public static int height = 768;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
