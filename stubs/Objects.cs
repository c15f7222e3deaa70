// Stand-in for the Unity engine, not Unity itself: objects, components, transforms, messages,
// coroutines and the frame loop that the host drives.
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
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => this == o as Object;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        // Done at the end of the frame in which the delay has passed.
        public static void Destroy(Object o, float t = 0) => Engine.Later(t, () => Engine.Kill(o));
        /// <summary>
        /// Unity also accepts a component and keeps its object. Here only a GameObject may be
        /// passed, and a level load spares only a top-level kept object, together with its
        /// children.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
        public static Object FindObjectOfType(Type t) =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(t.IsInstanceOfType);

        // A deep copy of the object, its components and children; references inside point into the copy.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy((GameObject)original, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => c is not Transform))
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                        else if (f.GetValue(c) is Object[] a && a.Any(e => e is not null && map.ContainsKey(e)))
                        {
                            var b = (Object[])a.Clone();
                            for (int i = 0; i < b.Length; i++) if (b[i] is not null && map.TryGetValue(b[i], out n)) b[i] = n;
                            f.SetValue(c, b);
                        }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // In Unity, the clone of an inactive original stays inactive. Here every copy is made
            // active, which also runs its Awake outside a load.
            copy.SetActive(true);
            return copy;
        }

        static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { tag = g.tag, layer = g.layer, activeSelf = g.activeSelf };
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localRotation = g.transform.localRotation;
            copy.transform.localScale = g.transform.localScale;
            foreach (var c in g.components.Skip(1))
            {
                // MemberwiseClone copies every field, non-serialized ones too, and leaves lists
                // and other references outside the map shared with the original. Unity copies only
                // serialized fields and gives the clone its own lists.
                var k = (Component)c.MemberwiseClone();
                if (k is MonoBehaviour m) m.awoken = m.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (var child in g.transform.children) Copy(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;

        // Awake runs when an object first becomes active, for it and its children.
        public void SetActive(bool value)
        {
            // Unity also calls OnEnable and OnDisable when activity changes; this stub calls only
            // Awake, once.
            activeSelf = value;
            if (activeInHierarchy && !Engine.loading) Wake();
        }
        public void SetActiveRecursively(bool value)
        {
            foreach (Transform child in transform) child.gameObject.SetActiveRecursively(value);
            SetActive(value);
        }
        internal void Wake()
        {
            foreach (var m in components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
            {
                m.awoken = true;
                Engine.Call(m, "Awake");
            }
            foreach (Transform child in transform) if (child.gameObject.activeSelf) child.gameObject.Wake();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && !Engine.loading) Wake();
            return c;
        }
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        /// <summary>
        /// Unity returns a component only from an active object; this search also looks at inactive
        /// children.
        /// </summary>
        public Component GetComponentInChildren(Type type) => GetComponent(type) ??
            transform.children.Select(c => c.gameObject.GetComponentInChildren(type)).FirstOrDefault(c => c is not null);

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            Engine.Require(Send(method, value), method, options);
        internal bool Send(string method, object value) =>
            components.OfType<MonoBehaviour>().ToList().Aggregate(false, (got, m) => Engine.Call(m, method, value) | got);

        /// <summary>
        /// Unity's Find also accepts a path such as "Parent/Child". Here only an exact name
        /// matches, and the object created first wins.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(g => g.activeInHierarchy && g.name == name);
        /// <summary>
        /// Unity throws for a tag not defined in the project. Here any tag works and gives null
        /// when no active object has it.
        /// </summary>
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public AudioSource audio => GetComponent<AudioSource>();
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
        public void SendMessageUpwards(string method, object value, SendMessageOptions options)
        {
            bool got = false;
            for (var t = transform; t is not null; t = t.parent) got |= t.gameObject.Send(method, value);
            Engine.Require(got, method, options);
        }
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
        public void InvokeRepeating(string method, float delay, float rate) => StartCoroutine(Repeat(method, delay, rate));
        IEnumerator Repeat(string method, float delay, float rate)
        {
            yield return new WaitForSeconds(delay);
            while (true)
            {
                Engine.Call(this, method);
                yield return new WaitForSeconds(rate);
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        internal void Attach(Transform to)
        {
            parent?.children.Remove(this);
            parent = to;
            to?.children.Add(this);
        }
        public void SetParent(Transform to)
        {
            var (p, r) = (position, rotation);
            Attach(to);
            (position, rotation) = (p, r);
        }
        public Vector3 position
        {
            // Unity's world position also applies the parents' scale; here localScale is ignored.
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        /// <summary>
        /// Unity's Find on a transform also accepts a path; this matches only a direct child's
        /// name.
        /// </summary>
        public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string path) { } }

    // The frame loop: Start, Update, physics, coroutines, OnGUI, timed destroys and level loads.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        public static int loads;
        static int frame;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float until, int frame)> routines = new();
        static readonly List<(float at, System.Action act)> later = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();

        internal static bool Call(MonoBehaviour m, string method, object value = null)
        {
            var key = (m.GetType(), method);
            if (!methods.TryGetValue(key, out var info))
                methods[key] = info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info is null) return false;
            try { info.Invoke(m, info.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }
        internal static void Require(bool got, string method, SendMessageOptions options)
        {
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static void Start(MonoBehaviour owner, IEnumerator routine) => Resume((owner, routine, 0, 0));
        static void Resume((MonoBehaviour owner, IEnumerator routine, float, int) r)
        {
            try
            {
                // Any yielded value other than WaitForSeconds, a nested IEnumerator included,
                // waits one frame. Unity would run a nested routine to its end first.
                if (r.routine.MoveNext())
                    routines.Add((r.owner, r.routine, Time.time + (r.routine.Current is WaitForSeconds w ? w.seconds : 0), frame));
            }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal static void Later(float delay, System.Action act) => later.Add((Time.time + delay, act));
        internal static void Kill(Object o)
        {
            if (!o) return;
            o.destroyed = true;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform) Kill(child.gameObject);
                g.components.ForEach(c => c.destroyed = true);
                g.transform.Attach(null);
                objects.Remove(g);
            }
            else ((Component)o).gameObject.components.Remove((Component)o);
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
        static bool Alive(MonoBehaviour m) => m && m.enabled && m.gameObject.activeInHierarchy;

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            var live = Live();
            foreach (var m in live.Where(m => !m.started && Alive(m)).ToList())
            {
                m.started = true;
                Call(m, "Start");
            }
            foreach (var m in live.Where(Alive)) Call(m, "Update");
            // Unity moves bodies in its physics step before Update. Here they move once a frame,
            // after Update, by velocity times deltaTime.
            foreach (var body in objects.Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(b => b).ToList())
                body.transform.position += body.velocity * Time.deltaTime;
            Physics.Contacts();
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.until)
                {
                    routines.Remove(r);
                    Resume(r);
                }
            }
            GUI.drawn.Clear();
            foreach (var m in Live()) Call(m, "OnGUI");
            foreach (var l in later.Where(l => l.at <= Time.time).ToList())
            {
                later.Remove(l);
                l.act();
            }
            if (Application.pending != null) Load(Application.pending, false);
        }

        // Destroys the scene (with the kept objects too when fresh) and builds the named one.
        public static void Load(string name, bool fresh = true)
        {
            foreach (var g in objects.Where(g => g.transform.parent is null && (fresh || !g.kept)).ToList()) Kill(g);
            Application.pending = null;
            loads++;
            Application.loadedLevel = Application.scenes.FindIndex(s => s.name == name);
            loading = true;
            Application.scenes[Application.loadedLevel].build();
            loading = false;
            foreach (var g in objects.Where(g => g.activeInHierarchy).ToList()) g.Wake();
        }
    }
}
