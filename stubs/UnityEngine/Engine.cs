// Stand-in for the Unity engine (UnityEngine): objects, components, the frame loop, coroutines,
// time, input and the small value types that the menu uses, in their plainest working form.
// Engine.Frame is the host's call for one frame; the host (player/Program.cs) sets the input first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        public bool activeSelf { get; private set; }
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            // Inactive objects are found too, unlike Unity, whose GameObject.Find returns only
            // active objects.
            return scene.Find(go => go.name == name);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeSelf) component.Wake();
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value) return;
            foreach (Component component in components.ToArray()) component.Wake();
        }

        /// <summary>Calls the method of that name on each behaviour of this object, as Unity does.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                // A behaviour without the method is skipped silently, while Unity, by default
                // requiring a receiver, logs an error when no behaviour has it.
                MethodInfo method = behaviour.GetType().GetMethod(methodName, Engine.Members);
                if (method != null) method.Invoke(behaviour, new[] { value });
            }
        }
    }

    public class Component : Object
    {
        private bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            // Only Awake is called on waking; Unity also calls OnEnable, and Start before the
            // first Update, neither of which this stub ever calls.
            GetType().GetMethod("Awake", Engine.Members, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            // The object's activity is not checked here; Unity refuses to start a coroutine on an
            // inactive object and logs an error.
            MethodInfo method = GetType().GetMethod(methodName, Engine.Members);
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            Coroutine routine = new Coroutine { owner = this, body = (IEnumerator)method.Invoke(this, args) };
            routine.Step();
            return routine;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal long resumeFrame;

        /// <summary>Runs to the next yield; a WaitForSeconds puts the next step off by that much game time.</summary>
        internal void Step()
        {
            if (!body.MoveNext()) return;
            // Any yielded value other than WaitForSeconds waits one frame here, whereas Unity
            // makes a yielded Coroutine wait until that coroutine ends.
            WaitForSeconds wait = body.Current as WaitForSeconds;
            resumeFrame = Engine.frameCount + (wait == null ? 0 : Engine.FramesFor(wait.seconds));
            Engine.coroutines.Add(this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>The host's side of the engine: one call of Frame is one frame.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Queue<string[]> messages = new Queue<string[]>();
        internal static long frameCount;

        /// <summary>How many frames make that much game time.</summary>
        public static int FramesFor(double seconds)
        {
            return (int)Math.Ceiling(seconds / FrameTime - 0.001);
        }

        /// <summary>What UnitySendMessage does: the message reaches the object in the next frame.</summary>
        public static void QueueMessage(string objectName, string methodName, string message)
        {
            messages.Enqueue(new[] { objectName, methodName, message });
        }

        public static void Frame()
        {
            while (messages.Count > 0)
            {
                string[] message = messages.Dequeue();
                GameObject.Find(message[0])?.SendMessage(message[1], message[2]);
            }
            foreach (GameObject go in GameObject.scene.ToArray())
            {
                foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                {
                    if (!go.activeSelf || !behaviour.enabled) continue;
                    behaviour.GetType().GetMethod("Update", Members, Type.EmptyTypes)?.Invoke(behaviour, null);
                }
            }
            foreach (Coroutine routine in coroutines.ToArray())
            {
                if (routine.resumeFrame > frameCount) continue;
                coroutines.Remove(routine);
                routine.Step();
            }
            frameCount++;
            // Every frame lasts exactly FrameTime here, while Unity's deltaTime follows the real
            // length of each frame.
            Time.deltaTime = FrameTime;
            Time.time = (float)(frameCount * (double)FrameTime);
            Input.Clear();
        }

        /// <summary>What loading a scene does to the last one: all but the kept objects go.</summary>
        internal static void ClearScene()
        {
            GameObject.scene.RemoveAll(go => !go.keptOnLoad);
            coroutines.RemoveAll(c => !c.owner.gameObject.keptOnLoad);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// Game time is returned here, where Unity's realtimeSinceStartup follows the real clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
    }

    public enum KeyCode { None, Escape, Delete }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>What the host set for this frame; Engine.Frame clears it afterwards.</summary>
    public static class Input
    {
        public static KeyCode keyDown;
        public static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount { get { return touches.Count; } }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        internal static void Clear()
        {
            keyDown = KeyCode.None;
            touches.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f, MidpointRounding.ToEven);
        }

        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static bool operator ==(Color lhs, Color rhs)
        {
            // Components are compared exactly here, while Unity's Color equality allows a tiny
            // difference.
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Color lhs, Color rhs)
        {
            return !lhs.Equals(rhs);
        }

        public override bool Equals(object other)
        {
            return other is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(r, g, b, a);
        }
    }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop here, where Unity's turns false once the clip has
            // played out.
            isPlaying = true;
            Debug.Log("AudioSource " + gameObject.name + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("AudioSource " + gameObject.name + " stops");
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>The sign-in user; with no sign-in service here, nobody is signed in.</summary>
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public class LocalUser
        {
            public string id = "";
            public string userName = "";
        }
    }
}
