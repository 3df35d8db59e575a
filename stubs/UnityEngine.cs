// Stand-in for the Unity engine, which cannot be had here: only the members the scripts in src/
// call, what a host needs to build a scene in code, and Engine, a small entry that loads a scene
// and runs frames. Not the real engine: no rendering, and physics is only box overlap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>
        /// Unity delays destruction until after the current update loop and accepts any Object;
        /// this stub takes only a GameObject and removes it and its whole subtree from
        /// Engine.Objects at once.
        /// </summary>
        public static void Destroy(GameObject g)
        {
            g.transform.parent = null;
            foreach (var o in g.Tree().ToList()) { o.destroyed = true; Engine.Objects.Remove(o); }
        }

        // Clones the object with its children and components; references inside the original
        // point at the copy.
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var n))
                            f.SetValue(c, n);
            return copy;
        }

        static GameObject Clone(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag };
            g.activeSelf = o.activeSelf;
            g.transform.parent = parent;
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localEulerAngles = o.transform.localEulerAngles;
            map[o] = g;
            map[o.transform] = g.transform;
            foreach (var c in o.components.Skip(1))
            {
                var k = (Component)c.Copy();
                k.gameObject = g;
                if (k is MonoBehaviour m) { m.awoken = m.started = false; m.invokes = new List<(string, float, float)>(); }
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var child in o.transform.children.ToList())
                Clone(child.gameObject, g.transform, map);
            return g;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
        /// <summary>
        /// Only sets the flag; a newly active object's Awake waits for Engine.Wake in the next
        /// Frame, whereas Unity runs Awake and OnEnable during the SetActive call itself.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<(string Method, float Due, float Repeat)> invokes = new List<(string, float, float)>();
        public void Invoke(string method, float time) => invokes.Add((method, Time.time + time, -1));
        public void InvokeRepeating(string method, float time, float repeatRate) => invokes.Add((method, Time.time + time, repeatRate));
        public void CancelInvoke(string method) => invokes.RemoveAll(i => i.Method == method);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        Vector3 angles;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            // Setting the parent here keeps localPosition, so the world position moves with the
            // new parent; Unity's parent setter keeps the world position instead.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        // A child's position adds to its parent's; rotation is kept as local Euler angles.
        public Vector3 position
        {
            // Only offsets add: a parent's rotation does not turn its children's offsets, unlike
            // Unity, where a child's position follows its parent's rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 localEulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = angles };
            set => localEulerAngles = value.eulerAngles;
        }

        static float Wrap(float a) => (a % 360 + 360) % 360;
        /// <summary>
        /// Matches only a direct child's exact name; Unity's Find also accepts a slash-separated
        /// path to deeper descendants.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        /// <summary>
        /// Adds the amounts to the stored Euler angles, which matches Unity's local-space Rotate
        /// only when a single axis turns.
        /// </summary>
        public void Rotate(float x, float y, float z) => localEulerAngles = angles + new Vector3(x, y, z);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public void Translate(Vector3 v) => position = position + rotation * v;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    // Held as Euler angles in degrees, applied z, then x, then y, as Unity does.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        const float Deg = (float)(180 / Math.PI);

        public static Quaternion LookRotation(Vector3 forward) => new Quaternion
        {
            eulerAngles = new Vector3(-(float)Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) * Deg,
                                      (float)Math.Atan2(forward.x, forward.z) * Deg, 0)
        };

        /// <summary>
        /// Each Euler angle steps along its own shortest way, unlike Unity's spherical
        /// interpolation. For example, x from 350 to 10 with t 0.5 gives 350 + 10 = 360, which is
        /// left unwrapped.
        /// </summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float Step(float from, float to) => from + (((to - from) % 360 + 540) % 360 - 180) * t;
            return new Quaternion { eulerAngles = new Vector3(Step(a.eulerAngles.x, b.eulerAngles.x), Step(a.eulerAngles.y, b.eulerAngles.y), Step(a.eulerAngles.z, b.eulerAngles.z)) };
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double x = q.eulerAngles.x / Deg, y = q.eulerAngles.y / Deg, z = q.eulerAngles.z / Deg;
            double ax = v.x * Math.Cos(z) - v.y * Math.Sin(z), ay = v.x * Math.Sin(z) + v.y * Math.Cos(z), az = v.z;
            double by = ay * Math.Cos(x) - az * Math.Sin(x), bz = ay * Math.Sin(x) + az * Math.Cos(x);
            return new Vector3((float)(ax * Math.Cos(y) + bz * Math.Sin(y)), (float)by, (float)(-ax * Math.Sin(y) + bz * Math.Cos(y)));
        }
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Clamp01(float f) => Math.Max(0, Math.Min(1, f));
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    // Saved values, kept in memory as text.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value.ToString();
        public static void SetFloat(string key, float value) => values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static int loadedLevel => Engine.Scenes.FindIndex(s => s.Name == Engine.Scene);
        public static string loadedLevelName => Engine.Scene;
        public static void LoadLevel(string name) => Engine.Pending = name;
        public static void LoadLevel(int index) => Engine.Pending = Engine.Scenes[index].Name;
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
    }

    public struct Bounds
    {
        public Vector3 min, max;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
    }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Bounds bounds => new Bounds { min = transform.position - size * 0.5f, max = transform.position + size * 0.5f };
    }

    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }
    public class Material : Object { }
    public class MeshRenderer : Component { public Material material; }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("AudioSource.PlayOneShot: " + clip.name);
    }

    // The host's entry: loads a scene built in code and runs frames.
    public static class Engine
    {
        /// <summary>
        /// Each frame advances a fixed 0.02 s times timeScale and runs FixedUpdate at most once; in
        /// Unity frame time varies and FixedUpdate may run several times or not at all in a frame.
        /// </summary>
        public const float FrameTime = 0.02f;
        public static readonly List<(string Name, Action Build)> Scenes = new List<(string, Action)>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string Scene, Pending;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Load(string name)
        {
            foreach (var o in Objects) o.destroyed = true;
            Objects.Clear();
            Scene = name;
            Pending = null;
            Scenes.Find(s => s.Name == name).Build();
            Wake();
        }

        public static GameObject Find(string name) => Objects.FirstOrDefault(o => o.name == name);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        // Awake, then Start before the first Update; FixedUpdate and triggers only while time runs.
        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Wake();
            foreach (var b in Live(false)) { b.started = true; Call(b, "Start"); }
            if (Time.timeScale > 0)
            {
                foreach (var b in Live(true)) Call(b, "FixedUpdate");
                Triggers();
            }
            foreach (var b in Live(true)) Call(b, "Update");
            foreach (var b in Behaviours())
                foreach (var i in b.invokes.Where(i => i.Due <= Time.time).ToList())
                {
                    if (b.gameObject.destroyed) break;
                    b.invokes.Remove(i);
                    if (i.Repeat >= 0) b.invokes.Add((i.Method, i.Due + i.Repeat, i.Repeat));
                    Call(b, i.Method);
                }
            if (Pending != null) Load(Pending);
        }

        static void Wake()
        {
            foreach (var b in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy)) { b.awoken = true; Call(b, "Awake"); }
        }
        static List<MonoBehaviour> Behaviours() => Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        static IEnumerable<MonoBehaviour> Live(bool started) => Behaviours().Where(b => b.awoken && b.started == started && b.enabled && b.gameObject.activeInHierarchy);

        // Each behaviour with OnTriggerStay on an object with a BoxCollider meets every other
        // active collider whose bounds overlap its own.
        static void Triggers()
        {
            var colliders = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            foreach (var box in colliders.OfType<BoxCollider>())
                foreach (var other in colliders.Where(c => c.gameObject != box.gameObject && Overlap(box.bounds, c.bounds)))
                    foreach (var b in box.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
                        Call(b, "OnTriggerStay", other);
        }

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

        // An exception in a script is logged and the frame goes on, as in Unity.
        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || b.gameObject.destroyed) return;
            try { m.Invoke(b, args.Length == 0 && m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.Scene };
        public static void LoadScene(string name) => Engine.Pending = name;
    }
}

namespace UnityEngine.UI
{
    public class Scrollbar : MonoBehaviour { public float value; }
}

namespace UnityEngine.Advertisements
{
    // Named by InputOptions' using; the scripts call nothing in it.
    static class Advertisement { }
}
