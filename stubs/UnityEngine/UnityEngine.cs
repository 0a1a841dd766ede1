// A plain stand-in of the Unity engine, not the engine: only the members that the game's scripts
// call, and a frame loop (Engine.Frame) that the host calls once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { None, W, A, S, D, E, R, Space, Mouse0 }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

#pragma warning disable 660, 661
    public class Object
    {
        internal virtual bool Gone => false;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.Gone;

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // The object goes, with its children, at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only GameObjects are marked. Destroying a component does nothing here, unlike Unity,
            // where Destroy removes that component.
            if (obj is GameObject g) g.doomed = true;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.scene.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }
#pragma warning restore 660, 661

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool doomed, destroyed;
        internal override bool Gone => destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal bool Call(string method, object value) =>
            components.ToList().Count(c => c.Call(method, value)) > 0;

        public void SendMessage(string method, object value = null)
        {
            if (!Call(method, value)) Console.WriteLine($"SendMessage {method} has no receiver on {name}");
        }

        public void SendMessageUpwards(string method)
        {
            bool any = false;
            for (Transform t = transform; t != null; t = t.parent) any |= t.gameObject.Call(method, null);
            if (!any) Console.WriteLine($"SendMessageUpwards {method} has no receiver on {name}");
        }

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Gone => gameObject.Gone;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Calls a method of that name, public or private, passing the value where it takes one.
        internal bool Call(string method, object value)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        Transform up;
        Vector3 local;

        // A child keeps its offset from its parent, and so rides with it.
        public Vector3 position
        {
            get => up == null ? local : up.position + local;
            set => local = up == null ? value : value - up.position;
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => up;
            set { Vector3 p = position; up = value; position = p; }
        }
    }

    public class Collider2D : Component
    {
        /// <summary>
        /// Here Collider2D is concrete and carries a Vector3 size. In Unity, Collider2D is
        /// abstract, and a box size (a Vector2) belongs to BoxCollider2D.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 0);

        internal bool Overlaps(Collider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && Math.Abs(a.y - b.y) * 2 < size.y + o.size.y;
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        /// <summary>
        /// These are plain settable fields here, whereas in Unity pixelWidth and pixelHeight are
        /// read-only values taken from the screen.
        /// </summary>
        public int pixelWidth, pixelHeight;
        public float aspect => (float)pixelWidth / pixelHeight;
        /// <summary>
        /// Returns the first Camera in the scene whatever its tag, unlike Unity, whose Camera.main
        /// takes the first enabled camera tagged "MainCamera".
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        // An orthographic camera: the screen's middle is the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(
            (p.x / pixelWidth * 2 - 1) * orthographicSize * aspect, (p.y / pixelHeight * 2 - 1) * orthographicSize, p.z);
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine($"(sound of {gameObject.name})");
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        // Each new name gets the next layer.
        public static int NameToLayer(string name)
        {
            // An unknown name is added as a new layer here, unlike Unity, where NameToLayer gives
            // -1 for a layer that is not defined.
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name);
        }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> now = new HashSet<KeyCode>(), before = now;
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static float Range(float min, float max) => min + (max - min) * rng.Next(int.MaxValue) / (int.MaxValue - 1f);
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The host's part: it names its scenes' builders, loads one, then calls Frame once a frame.
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static string loading;
        static readonly List<(Collider2D a, Collider2D b)> touching = new List<(Collider2D, Collider2D)>();
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static void Load(string name)
        {
            if (!Scenes.ContainsKey(name))
            {
                Console.WriteLine($"Scene '{name}' couldn't be loaded: the host doesn't know it");
                return;
            }
            scene.ForEach(g => g.destroyed = true);
            scene.Clear();
            touching.Clear();
            Scenes[name]();
        }

        public static void Frame(float deltaTime, params KeyCode[] held)
        {
            Time.deltaTime = deltaTime;
            Input.before = Input.now;
            Input.now = new HashSet<KeyCode>(held);
            List<MonoBehaviour> behaviours = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started).ToList())
            {
                b.started = true;
                b.Call("Start", null);
            }
            Triggers();
            behaviours.ForEach(b => b.Call("Update", null));
            foreach (GameObject g in scene) g.destroyed = Doomed(g);
            scene.RemoveAll(g => g.destroyed);
            if (loading != null)
            {
                string name = loading;
                loading = null;
                Load(name);
            }
        }

        static bool Doomed(GameObject g) => g.doomed || g.transform.parent != null && Doomed(g.transform.parent.gameObject);

        static void Triggers()
        {
            foreach (var p in touching.Where(p => p.a.Gone || p.b.Gone || !p.a.Overlaps(p.b)).ToList())
            {
                touching.Remove(p);
                Tell(p.a, "OnTriggerExit2D", p.b);
                Tell(p.b, "OnTriggerExit2D", p.a);
            }
            // Every pair of colliders is tested, whatever their layers, and no Rigidbody2D or
            // trigger flag is needed, unlike Unity, where a trigger message needs a trigger
            // collider and a Rigidbody2D on one side.
            List<Collider2D> all = scene.SelectMany(g => g.components).OfType<Collider2D>().ToList();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].Overlaps(all[j]) && !touching.Contains((all[i], all[j])))
                    {
                        touching.Add((all[i], all[j]));
                        Tell(all[i], "OnTriggerEnter2D", all[j]);
                        Tell(all[j], "OnTriggerEnter2D", all[i]);
                    }
        }

        static void Tell(Collider2D to, string method, Collider2D other)
        {
            if (!to.Gone) to.gameObject.Call(method, other);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene loads at the end of the frame.
        public static void LoadScene(string name) => Engine.loading = name;
    }
}

namespace UnityEngine.Serialization
{
    // Names the field a scene stored the value under; this stand-in loads no stored scenes.
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
