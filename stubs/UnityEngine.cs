// Stand-in for the Unity engine, which is not on these machines: only the members that src/ and the
// example call. Engine.Step runs the frame loop that the engine would; the host steps it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661

namespace UnityEngine
{
    public static class Engine
    {
        public static float fixedDeltaTime = 0.02f;
        public static float time;
        internal static readonly List<Component> components = new List<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<(Component owner, IEnumerator routine, float until)> routines = new List<(Component, IEnumerator, float)>();

        /// <summary>
        /// Runs frames: Start for new scripts, FixedUpdate, the physics step, Update, then the coroutines
        /// whose wait is over. A destroyed GameObject's scripts are left out.
        /// </summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                time += fixedDeltaTime;
                foreach (Component c in components.ToArray())
                    if (started.Add(c)) Send(c, "Start");
                // FixedUpdate runs exactly once per frame, and bodies only move by their velocity,
                // with no gravity or collisions; Unity may run FixedUpdate zero or several times a
                // frame and simulates both.
                Send("FixedUpdate");
                foreach (Rigidbody r in components.OfType<Rigidbody>())
                    if (r != null) r.transform.position += r.velocity * fixedDeltaTime;
                Send("Update");
                foreach (var r in routines.ToArray())
                {
                    if (time < r.until || r.owner == null) continue;
                    routines.Remove(r);
                    Resume(r.owner, r.routine);
                }
            }
        }

        /// <summary>
        /// A new scene: every GameObject so far is destroyed.
        /// </summary>
        public static void Clear()
        {
            foreach (Component c in components) Object.Destroy(c.gameObject);
            components.Clear();
            started.Clear();
            routines.Clear();
        }

        static void Send(string message)
        {
            foreach (Component c in components.ToArray()) Send(c, message);
        }

        internal static void Send(Component c, string message)
        {
            if (c != null)
                c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
        }

        internal static void Resume(Component owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public class Object
    {
        bool destroyed;

        /// <summary>
        /// Marks the object destroyed at once, whereas Unity delays destruction until after the
        /// current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj) => obj.destroyed = true;

        // As in Unity, a destroyed object, or a component of a destroyed GameObject, equals null.
        static bool Gone(Object o) => o is null || o.destroyed || o is Component c && Gone(c.gameObject);

        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        public Transform transform = new Transform();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Engine.components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Sprite
    {
        public string name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>
    /// A top-down orthographic camera: screen x to world x, screen y to world z, the screen's centre
    /// at the camera's position, scale world units a pixel.
    /// </summary>
    public class Camera : Component
    {
        /// <summary>
        /// Holds the last Camera to wake, whereas Unity's Camera.main finds the enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main;
        public float scale = 0.01f;
        public int pixelWidth = 1000, pixelHeight = 2000;

        void Awake()
        {
            main = this;
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (point.x - pixelWidth / 2f) * scale, p.y, p.z + (point.y - pixelHeight / 2f) * scale);
        }
    }

    public enum TouchPhase
    {
        /// <summary>
        /// Unity's TouchPhase also has Began, Stationary and Canceled, with Began as 0; here a
        /// default Touch is Moved.
        /// </summary>
        Moved,
        Ended
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
    }

    public class HideInInspector : System.Attribute
    {
    }

    public static class Mathf
    {
        /// <summary>
        /// System.Math.Clamp throws when min exceeds max, whereas Unity's Mathf.Clamp returns a
        /// value.
        /// </summary>
        public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3();
        public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// A zero vector gives NaN components here, whereas Unity's normalized returns zero for
        /// very small vectors.
        /// </summary>
        public Vector3 normalized => this * (1 / magnitude);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
