// A plain stand-in for the Unity engine, not the engine: only the objects, components, lifecycle,
// frames, scaled time, coroutines, messages, triggers, scenes and maths that the game's scripts
// call, so that they run here. Host holds the calls a host makes (the example, the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj, float t = 0)
        {
            // Only GameObjects are queued here. A component passed in stays attached, whereas
            // Unity removes a destroyed component from its object.
            if (obj is GameObject g) Host.doomed.Add((g, Time.now + t));
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            // As the serializer does, public UnityEvent fields left null are created.
            foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Events.UnityEvent) && f.GetValue(c) == null))
                f.SetValue(c, new Events.UnityEvent());
            if (c is MonoBehaviour m && activeInHierarchy) m.Wake();
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Deactivating sends no OnDisable, and neither does disabling a behaviour nor Kill
            // before OnDestroy. Unity calls OnDisable on each enabled behaviour in all three
            // cases.
            if (!value) Host.Prune();
            else if (activeInHierarchy) Wake();
        }

        void Wake()
        {
            foreach (var m in components.OfType<MonoBehaviour>().ToList()) m.Wake();
            foreach (var c in transform.children.ToList()) if (c.gameObject.activeSelf) c.gameObject.Wake();
        }

        public void SendMessage(string methodName, object value = null)
        {
            var received = false;
            foreach (var m in components.OfType<MonoBehaviour>().ToList()) received |= m.Call(methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Matches the whole name only; Unity's Find also accepts a path with slashes through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal void Kill()
        {
            if (destroyed) return;
            destroyed = true;
            all.Remove(this);
            Host.Prune();
            foreach (var m in components.OfType<MonoBehaviour>()) m.Call("OnDestroy");
            foreach (var c in transform.children.ToList()) c.gameObject.Kill();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool live => on && gameObject.activeInHierarchy;

        public bool enabled
        {
            get => on;
            set
            {
                var was = on;
                on = value;
                if (value && !was && this is MonoBehaviour m && m.awake && live) m.Call("OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool awake, started;

        internal void Wake()
        {
            if (!awake) { awake = true; Call("Awake"); }
            if (enabled) Call("OnEnable");
        }

        // Calls a message method, public or not; what it throws is logged, as the engine does.
        internal bool Call(string method, object arg = null)
        {
            var mi = GetType().GetMethod(method, Any);
            if (mi == null) return false;
            try { Invoke(mi, arg); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        object Invoke(MethodInfo mi, object arg) => mi.Invoke(this, mi.GetParameters().Length == 0 ? null : new[] { arg });

        public void StartCoroutine(string methodName, object value = null) => StartCoroutine((IEnumerator)Invoke(GetType().GetMethod(methodName, Any), value));

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Host.Routine { owner = this, e = routine };
            Host.routines.Add(r);
            Host.Step(r);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        /// <summary>
        /// This is a plain world position with no link to the parent, so a child stays put when its
        /// parent moves. In Unity children follow their parent's position and rotation.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();
        public Vector3 forward => rotation * Vector3.forward;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
    }

    public static class Host
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator e; public int frame; public double due; }
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(GameObject g, double due)> doomed = new List<(GameObject, double)>();
        static int frame;

        // Runs frames for seconds of unscaled time, each step long.
        public static void Run(float seconds, float step = 0.02f)
        {
            for (var t = step / 2; t < seconds; t += step) Frame(step);
        }

        static void Frame(float step)
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.now += Time.deltaTime;
            foreach (var m in Behaviours()) if (!m.started && m.live) { m.started = true; m.Call("Start"); }
            foreach (var m in Behaviours()) if (m.started && m.live) m.Call("Update");
            foreach (var r in routines.ToList()) if (routines.Contains(r) && r.frame < frame && Time.now >= r.due - 1e-5) Step(r);
            Camera.current = Camera.main;
            if (Camera.current != null)
                foreach (var g in GameObject.all.ToList()) if (g.GetComponent<Renderer>()?.live == true)
                    foreach (var m in g.components.OfType<MonoBehaviour>().ToList()) m.Call("OnWillRenderObject");
            Camera.current = null;
            foreach (var d in doomed.ToList()) if (Time.now >= d.due - 1e-5) { doomed.Remove(d); d.g.Kill(); }
        }

        static List<MonoBehaviour> Behaviours() => GameObject.all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Step(Routine r)
        {
            bool more;
            try { more = r.e.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.frame = frame;
            r.due = Time.now + ((r.e.Current as WaitForSeconds)?.seconds ?? 0);
        }

        internal static void Prune() => routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);

        // Tells the trigger that other entered (or left) it; only while both are enabled and active.
        public static void Trigger(Collider trigger, Collider other, bool enter = true)
        {
            // Only the trigger object's behaviours are told; Unity also sends the message to the
            // other collider's object.
            if (trigger.live && other.live)
                foreach (var m in trigger.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Call(enter ? "OnTriggerEnter" : "OnTriggerExit", other);
        }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
        internal static double now;
        public static float time => (float)now;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
        public static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        internal float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        internal Vector3 normalized => this * (1 / magnitude);
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Degrees, applied about Z, then X, then Y.
        public static Quaternion Euler(float x, float y, float z) => Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);

        static Quaternion Axis(Vector3 a, float degrees)
        {
            var h = degrees * Math.PI / 360;
            var s = (float)Math.Sin(h);
            return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(h));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        // The rotation whose forward is forward and whose up lies toward up: yaw and pitch, then roll.
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            var f = forward.normalized;
            var q = Euler((float)(-Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
            var u = new Quaternion(-q.x, -q.y, -q.z, q.w) * up;
            return q * Euler(0, 0, (float)(Math.Atan2(-u.x, u.y) * 180 / Math.PI));
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static float Range(float min, float max) => min + (max - min) * (float)(random.Next() / (double)(int.MaxValue - 1));
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR " + message);
    }

    public static class Application
    {
        /// <summary>
        /// A fixed relative path, resolved against the working folder, where Unity gives a
        /// per-platform data folder; hosts set their own.
        /// </summary>
        public static string persistentDataPath = ".";
        public static void OpenURL(string url) => Console.WriteLine("[system browser] " + url);
        public static void Quit() => Console.WriteLine("[application] quit");
    }

    public enum KeyCode { Space, K, J }

    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("[audio] " + clip.name + " at " + position);
    }

    public static class AudioListener { public static float volume = 1; }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Console.WriteLine("[animator] " + gameObject.name + " trigger " + name);
    }

    public class Collider : Behaviour { }
    public class CapsuleCollider : Collider { }

    public class Camera : Behaviour
    {
        public static Camera current;
        public static Camera main => GameObject.all.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.live && c.gameObject.tag == "MainCamera");
    }

    public struct Bounds { public Vector3 center; }

    public class Renderer : Behaviour
    {
        /// <summary>
        /// The bounds are centred on the transform's position and have no size, unlike Unity, which
        /// takes them from the rendered mesh.
        /// </summary>
        public Bounds bounds => new Bounds { center = transform.position };
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Cloth : Component
    {
        public Vector3 externalAcceleration, randomAcceleration;
    }

    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class ExecuteInEditMode : Attribute { }
    public class DisallowMultipleComponent : Attribute { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { public Events.UnityEvent onClick; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        static string active = "";
        public static Scene GetActiveScene() => new Scene { name = active };

        // Single mode: every object of the scene is destroyed, then sceneName is the active scene.
        public static void LoadScene(string sceneName)
        {
            // Destroys the current objects, switches the name at once and loads no scene contents.
            // Unity finishes a load on the next frame and builds the scene's objects from its
            // file.
            foreach (var g in GameObject.all.ToList()) g.Kill();
            active = sceneName;
            Console.WriteLine("[scene] " + sceneName);
        }
    }
}
