// Stand-in for the Unity engine: a plain, static scene of objects stepped frame by frame, with
// box contacts, raycasts and a few services, and no rendering. Written from the scripts' calls;
// Engine holds the host's side (scene builders, the frame step, the quit flag).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action[] Scenes = new Action[0];
        public static int Scene = -1;
        public static bool Quit;
        internal static int frame, next = -1;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour who, string method, int due)> invokes = new List<(MonoBehaviour, string, int)>();
        static readonly List<(GameObject what, int due)> destroys = new List<(GameObject, int)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Add(GameObject o) => objects.Add(o);
        internal static int Due(float seconds) => frame + (int)Math.Round(seconds / Time.deltaTime);
        internal static void Later(MonoBehaviour who, string method, float t) => invokes.Add((who, method, Due(t)));
        internal static void Destroy(GameObject o, float t) => destroys.Add((o, Due(t)));

        /// <summary>Objects of the current scene that are active in the hierarchy; prefabs are left out.</summary>
        public static List<GameObject> Live() => objects.Where(o => o.activeInHierarchy && o.InScene).ToList();

        /// <summary>Keeps an object and its children out of the scene, to be instantiated only.</summary>
        public static GameObject Prefab(GameObject o) { o.prefab = true; return o; }

        public static void Load(int i)
        {
            foreach (var b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awake).ToList()) Send(b, "OnDestroy");
            foreach (var o in objects) o.gone = true;
            objects.Clear(); invokes.Clear(); destroys.Clear(); touching.Clear();
            Scene = i;
            Scenes[i]();
        }

        public static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>One frame and one physics step.</summary>
        public static void Step()
        {
            frame++;
            var fresh = Behaviours().Where(b => !b.awake).ToList();
            // Unlike Unity, where Awake runs during Instantiate and FixedUpdate runs zero or more
            // times a frame on its own clock, each Step first wakes new scripts, then runs exactly
            // one FixedUpdate, the contacts, one Update, the due invokes and the due destroys, in
            // that order.
            foreach (var b in fresh) { b.awake = true; Send(b, "Awake"); }
            foreach (var b in fresh) { b.started = true; Send(b, "Start"); }
            foreach (var b in Behaviours().Where(b => b.started)) Send(b, "FixedUpdate");
            Contacts();
            foreach (var b in Behaviours().Where(b => b.started)) Send(b, "Update");
            foreach (var x in invokes.Where(x => x.due <= frame).ToList())
            {
                invokes.Remove(x);
                if (!x.who.gameObject.gone) Send(x.who, x.method);
            }
            foreach (var x in destroys.Where(x => x.due <= frame).ToList())
            {
                destroys.Remove(x);
                Remove(x.what);
            }
            if (next >= 0) { var i = next; next = -1; Load(i); }
        }

        static void Remove(GameObject o)
        {
            foreach (var c in o.transform.kids.ToList()) Remove(c.gameObject);
            o.transform.parent = null;
            o.gone = true;
            objects.Remove(o);
        }

        internal static List<BoxCollider2D> Colliders() => Live().Select(o => o.GetComponent<BoxCollider2D>()).Where(c => c != null).ToList();

        static void Contacts()
        {
            var boxes = Colliders();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if (!a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Here any two overlapping active boxes collide; Unity also needs a
                    // Rigidbody2D and sends stay and exit messages, which this stub never sends.
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            touching = now;
        }
    }

    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = source.Clone();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? copy as T : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static void Destroy(GameObject obj, float t = 0) => Engine.Destroy(obj, t);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, prefab, gone;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool InScene => !prefab && !gone && (transform.parent == null || transform.parent.gameObject.InScene);
        /// <summary>
        /// Only the flag changes; Unity also calls OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => self = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);

        internal GameObject Clone()
        {
            var c = new GameObject(name) { tag = tag, self = self };
            c.transform.localScale = transform.localScale;
            foreach (var k in components.Skip(1)) c.components.Add(k.Copy(c));
            foreach (var kid in transform.kids)
            {
                var k = kid.gameObject.Clone();
                k.transform.parent = c.transform;
                k.transform.localPosition = kid.localPosition;
            }
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy(GameObject to)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = to;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;
        public void Invoke(string methodName, float time) => Engine.Later(this, methodName, time);

        internal override Component Copy(GameObject to)
        {
            var c = (MonoBehaviour)base.Copy(to);
            c.awake = c.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> kids = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            // World position is the parent's position plus the local offset; unlike Unity, parent
            // rotation and scale are ignored.
            get => up == null ? localPosition : up.position + localPosition;
            set => localPosition = up == null ? value : value - up.position;
        }

        public Transform parent
        {
            get => up;
            set
            {
                var world = position;
                up?.kids.Remove(this);
                up = value;
                up?.kids.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Only direct children are searched, by whole name; Unity's Transform.Find also takes
        /// paths such as a/b.
        /// </summary>
        public Transform Find(string n) => kids.FirstOrDefault(k => k.gameObject.name == n);
        public void Translate(Vector3 v) => position += v;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude == 0 ? this : new Vector2(x / magnitude, y / magnitude);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right => new Vector3(1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            var m = d.magnitude;
            return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct LayerMask { }

    public static class Time
    {
        /// <summary>
        /// This is fixed at 0.02 s, unlike Unity, where deltaTime is the length of the last frame,
        /// so one second here is always 50 Steps.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => Engine.frame * deltaTime;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(Math.Min(min, max), Math.Max(min, max));
        public static float Range(float min, float max) => min + (max - min) * (random.Next(0x1000001) / (float)0x1000000);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values are kept in memory only and are lost when the process ends; Unity keeps them
        /// between sessions.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static void Quit() => Engine.Quit = true;
    }

    public static class Resources
    {
        /// <summary>
        /// The type argument is ignored: any path with a matching .png beside the program gives a
        /// bare Sprite named after the path, and any other gives null; Unity loads assets built
        /// into the player.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Sprite { name = path } : null;
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value;
        public int GetInteger(string name) => values.TryGetValue(name, out var v) ? (int)v : 0;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal (Vector2 min, Vector2 max) Box()
        {
            var p = transform.position;
            var s = transform.localScale;
            float w = size.x * Math.Abs(s.x) / 2, h = size.y * Math.Abs(s.y) / 2;
            return (new Vector2(p.x - w, p.y - h), new Vector2(p.x + w, p.y + h));
        }

        internal bool Overlaps(BoxCollider2D o)
        {
            var (a, b) = (Box(), o.Box());
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct Ray2D
    {
        public Vector2 origin, direction;
        public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The nearest box that the ray meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            var nearest = distance;
            foreach (var c in Engine.Colliders())
            {
                var (min, max) = c.Box();
                float near = 0, far = nearest;
                if (Slab(origin.x, direction.x, min.x, max.x, ref near, ref far) && Slab(origin.y, direction.y, min.y, max.y, ref near, ref far))
                {
                    nearest = near;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (d == 0) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        /// <summary>The handler that the scene wires to a tap.</summary>
        public Action onClick;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }
}
