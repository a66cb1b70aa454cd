// Stand-in for Unity (UnityEngine), not the real engine: the members that the scripts and the example
// call, and a plain player loop that the example drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 down => new Vector2(0, -1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        /// <summary>
        /// Compares exactly, while Unity's Vector2 equality treats vectors as equal when their
        /// difference is tiny, so values that only nearly match compare unequal here.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // A critically damped spring per axis.
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            // Has no maxSpeed and no check against passing the target, both of which Unity's
            // SmoothDamp has.
            float omega = 2 / smoothTime;
            float step = omega * Time.deltaTime;
            float decay = 1 / (1 + step + 0.48f * step * step + 0.235f * step * step * step);
            Vector3 change = current - target;
            Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
            currentVelocity = (currentVelocity - temp * omega) * decay;
            return target + (change + temp) * decay;
        }
    }

    public static class Mathf
    {
        /// <summary>
        /// Math.Clamp throws when min is greater than max, where Unity's Mathf.Clamp returns a
        /// value without throwing.
        /// </summary>
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public struct Color
    {
        /// <summary>
        /// All three stay the default value, while Unity's give green, red and blue.
        /// </summary>
        public static Color green, red, blue;
    }

    public class SerializeField : Attribute
    {
    }

    public class Header : Attribute
    {
        public Header(string header)
        {
        }
    }

    public class Object
    {
        public string name;
    }

    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public Transform transform;
        public string tag;
        public int layer;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        internal T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                behaviour.Send("Awake");
                behaviour.Send("OnEnable");
                Engine.pendingStarts.Add(behaviour);
            }
            return component;
        }

        /// <summary>
        /// Only sets the flag; Unity's SetActive also sends OnEnable or OnDisable to the object's
        /// scripts and affects its children.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;

        public void Translate(Vector3 translation) => position += translation;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        // Calls the script's message of that name, public or private, if it has one.
        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                Engine.Guard(() => method.Invoke(this, args));
            }
        }

        /// <summary>
        /// Returns nothing and ties the routine to no object, so it keeps running after
        /// SetActive(false), while Unity returns a Coroutine and stops it when the object is
        /// deactivated.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(routine);
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds, so every frame covers the same time, while Unity measures each
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode
    {
        E,
        R,
        F,
        Space
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public class Event
    {
        public static Event current;
        public bool isScrollWheel;
        public Vector2 delta;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, where the tests read it; Unity writes to its console and log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    // The host presses keys, turns the mouse wheel and runs frames through this class.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();
        private static float scroll;
        private static int frame;

        private static float time => frame * Time.deltaTime;

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        public static void Scroll(float delta) => scroll = delta;

        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in pendingStarts.FindAll(b => b.gameObject.activeSelf))
            {
                pendingStarts.Remove(behaviour);
                behaviour.Send("Start");
            }
            Physics2D.Step();
            Broadcast("Update");
            foreach (var coroutine in coroutines.ToArray())
            {
                if (time >= coroutine.resumeAt - 0.001f)
                {
                    coroutines.Remove(coroutine);
                    StartCoroutine(coroutine.routine);
                }
            }
            Broadcast("LateUpdate");
            Event.current = new Event { isScrollWheel = scroll != 0, delta = new Vector2(0, scroll) };
            Broadcast("OnGUI");
            keysDown.Clear();
            scroll = 0;
            frame++;
        }

        private static void Broadcast(string message) => Array.ForEach(objects.ToArray(), gameObject => Send(gameObject, message));

        internal static void Send(GameObject gameObject, string message, params object[] args)
        {
            if (gameObject.activeSelf)
            {
                foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                {
                    behaviour.Send(message, args);
                }
            }
        }

        // A script's exception is printed on standard error and the frame goes on, as in the engine.
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e.InnerException ?? e;
                Console.Error.WriteLine($"{cause.GetType().Name}: {cause.Message}");
            }
        }

        // Runs the first step now; the next waits for a WaitForSeconds' time, and at least a frame.
        internal static void StartCoroutine(IEnumerator routine)
        {
            bool running = false;
            Guard(() => running = routine.MoveNext());
            if (running)
            {
                coroutines.Add((routine, time + Math.Max(Time.deltaTime, (routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class RawImage : MonoBehaviour
    {
        public Texture2D texture;
    }
}
