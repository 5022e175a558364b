/*
 * Stand-in for the Unity engine core (UnityEngine): Object, GameObject, Component, Transform,
 * Behaviour/MonoBehaviour with their lifecycle, coroutines, Resources and the frame loop that
 * HostRunner drives (Engine.Frame). Only what the game's code and the other stand-ins call.
 * Placeholder rule: Resources.Load gives blank placeholders (a GameObject prefab named after the
 * path's last segment, or a blank asset). A GameObject is "auto" when it is such a prefab, a copy
 * of one, a child of an auto object, or marked with go.MarkAuto() (same as go.AutoCreate = true).
 * Under an auto object Transform.Find of a missing child creates it, and GetComponent<T>() (or
 * GetComponentInChildren<T>() finding none) of a missing concrete component adds it to that
 * object; other objects behave as in Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's object model is imitated with plain C# lists: each GameObject holds its components
    /// and its Transform holds the child list, while Engine keeps the scene roots, pending destroys
    /// and running coroutines. Lifecycle messages (Awake, OnEnable, Start, Update, OnDisable,
    /// OnDestroy) are looked up by reflection and invoked whenever activation, parenting, adding or
    /// destroying changes whether an object is live. Engine.Frame advances time, runs Start and
    /// Update, steps coroutines, carries out the destroys that are due, and then ends the input
    /// frame.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }

        static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a), lb = Alive(b);
            return la && lb ? ReferenceEquals(a, b) : la == lb;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Engine.Clone(original, parent, worldPositionStays);
        }
        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
    }

    public class ScriptableObject : Object { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool asset, auto, self = true;
        /// <summary>
        /// Any string is accepted as a tag in this stub, whereas Unity throws when a tag that is
        /// not defined is assigned.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object", false) { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            // Every object gets a RectTransform in this stub, even outside a canvas, where Unity
            // gives a plain Transform.
            transform = new RectTransform();
            transform.go = this;
            comps.Add(transform);
            if (!asset) Engine.roots.Add(this);
        }

        public bool AutoCreate { get { return IsAuto; } set { auto = value; } }
        public GameObject MarkAuto() { auto = true; return this; }
        internal bool IsAuto { get { return auto || (transform.parent != null && transform.parent.gameObject.IsAuto); } }
        internal bool InScene { get { return !transform.root.gameObject.asset; } }
        internal bool Live { get { return !destroyed && InScene && activeInHierarchy; } }

        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (value == self) return;
            bool was = Live;
            self = value;
            if (Live != was) Engine.Activation(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            comps.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && Live)
            {
                mb.awoken = true;
                Engine.Call(mb, "Awake");
                if (mb.enabled && Live && !mb.destroyed) Engine.Call(mb, "OnEnable");
            }
            return c;
        }

        internal Component Get(Type t)
        {
            foreach (Component c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(Type type)
        {
            Component c = Get(type);
            if (c == null && IsAuto && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) c = AddComponent(type);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>()
        {
            List<T> l = new List<T>();
            foreach (Component c in comps) if (!c.destroyed && c is T x) l.Add(x);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            if (all.Length > 0) return all[0];
            return IsAuto && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract ? (T)(object)AddComponent(typeof(T)) : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> l = new List<T>();
            Collect(this, includeInactive, l);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, bool inactive, List<T> l)
        {
            if (!inactive && !g.activeInHierarchy) return;
            foreach (Component c in g.comps) if (!c.destroyed && c is T x) l.Add(x);
            foreach (Transform k in g.transform.kids) Collect(k.gameObject, inactive, l);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform p;
        [NonSerialized] internal readonly List<Transform> kids = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return p; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.p != null) t = t.p; return t; } }
        public int childCount { get { return kids.Count; } }
        public Transform GetChild(int index) { return kids[index]; }
        public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
        public void SetSiblingIndex(int i) { if (p == null) return; p.kids.Remove(this); p.kids.Insert(Mathf.Clamp(i, 0, p.kids.Count), this); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public Vector3 lossyScale { get { return p == null ? localScale : Vector3.Scale(p.lossyScale, localScale); } }
        public Vector3 position
        {
            // There is no rotation in this stub, so world position is only the parent's position
            // plus the local position scaled by the parent's lossy scale; in Unity, the parents'
            // rotations also apply.
            get { return p == null ? localPosition : p.position + Vector3.Scale(p.lossyScale, localPosition); }
            set { localPosition = p == null ? value : Div(value - p.position, p.lossyScale); }
        }
        static float D(float a, float b) { return b == 0 ? 0 : a / b; }
        static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z)); }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == p) return;
            for (Transform x = parent; x != null; x = x.p) if (x == this) return;
            bool was = go.Live;
            Vector3 wp = position, ws = lossyScale;
            if (p != null) p.kids.Remove(this); else Engine.roots.Remove(go);
            p = parent;
            if (p != null) p.kids.Add(this); else if (!go.asset && !go.destroyed) Engine.roots.Add(go);
            if (worldPositionStays)
            {
                position = wp;
                localScale = p == null ? ws : Div(ws, p.lossyScale);
            }
            if (go.Live != was) Engine.Activation(go, !was);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string seg in n.Split('/'))
            {
                Transform c = Engine.Child(t, seg);
                if (c == null)
                {
                    if (!t.gameObject.IsAuto) return null;
                    c = new GameObject(seg).transform;
                    c.SetParent(t, false);
                }
                t = c;
            }
            return t;
        }
    }

    public class Behaviour : Component
    {
        bool en = true;
        public bool enabled
        {
            get { return en; }
            set
            {
                if (en == value) return;
                en = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && go != null && go.Live) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return en && go != null && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.stack.Contains(routine)) c.done = true;
        }
        public void StopAllCoroutines() { foreach (Coroutine c in Engine.coroutines) if (ReferenceEquals(c.owner, this)) c.done = true; }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal float until;
        internal int frame;
        internal Coroutine waitFor;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Unity's Resources.Load returns null when no asset is at the path, but this stub never
        /// does. Also, Load(path) without a type gives a GameObject here, where Unity gives the
        /// first asset of any type at that path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type t = systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance;
            string key = t.FullName + ":" + path, n = path.Substring(path.LastIndexOf('/') + 1);
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject g = new GameObject(n, true).MarkAuto();
                o = t == typeof(GameObject) ? g : (Object)g.GetComponent(t);
            }
            else o = (Object)Activator.CreateInstance(t, true);
            o.name = n;
            cache[key] = o;
            return o;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    // The engine side: scene roots, the frame loop, lifecycle calls, destroys, coroutines.
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // Drops the whole scene (used when a new HostRunner starts in the same process).
        public static void Reset()
        {
            foreach (GameObject r in roots.ToArray()) Kill(r);
            roots.Clear(); coroutines.Clear(); doomed.Clear();
            Time.Reset(); Input.Reset(); Application.quitting = false;
        }
        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.comps) c.destroyed = true;
            foreach (Transform k in g.transform.kids) Kill(k.gameObject);
        }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[key] = m;
            return m;
        }
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return;
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }
        public static void LogException(Exception e)
        {
            string[] st = (e.StackTrace ?? "").Split('\n');
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
            for (int i = 0; i < st.Length && i < 4; i++) if (st[i].Trim().Length > 0) Console.WriteLine("  " + st[i].Trim());
        }

        internal static void Activation(GameObject g, bool on)
        {
            foreach (Component c in g.comps.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || g.Live != on) continue;
                if (on)
                {
                    if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                    if (mb.enabled && g.Live && !mb.destroyed) Call(mb, "OnEnable");
                }
                else
                {
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform k in g.transform.kids.ToArray())
                if (k.gameObject.activeSelf && !k.gameObject.destroyed && k.p == g.transform) Activation(k.gameObject, on);
        }

        // The nth live child of that name (the first by default).
        internal static Transform Child(Transform t, string n, int nth = 1)
        {
            foreach (Transform k in t.kids) if (k.gameObject.name == n && !k.destroyed && --nth == 0) return k;
            return null;
        }
        // Find by path without creating anything (used by the host runner); a segment "name#n"
        // is the nth child of that name (n from 2).
        public static Transform FindPath(Transform t, string path)
        {
            foreach (string seg in path.Split('/'))
            {
                string name = seg;
                int n, hash = seg.LastIndexOf('#');
                if (hash > 0 && int.TryParse(seg.Substring(hash + 1), out n)) name = seg.Substring(0, hash); else n = 1;
                if ((t = Child(t, name, n)) == null) return null;
            }
            return t;
        }

        internal static Object Clone(Object original, Transform parent, bool stay)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(src, map);
            copy.name = src.name + "(Clone)";
            copy.auto = src.IsAuto;
            if (parent != null)
            {
                Transform t = copy.transform;
                roots.Remove(copy);
                t.p = parent;
                parent.kids.Add(t);
                // With worldPositionStays, only the world position of the copy is kept here; Unity
                // also keeps its world rotation and scale.
                if (stay) { t.position = src.transform.position; }
            }
            foreach (KeyValuePair<Object, Object> kv in map) CopyFields(kv.Key, kv.Value, map);
            if (copy.Live) Activation(copy, true);
            return original is GameObject ? copy : map[original];
        }
        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name);
            g.self = src.self; g.tag = src.tag; g.auto = src.auto;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.comps.Add(n);
                map[c] = n;
            }
            foreach (Transform k in src.transform.kids)
            {
                if (k.destroyed) continue;
                GameObject kc = Copy(k.gameObject, map);
                roots.Remove(kc);
                kc.transform.p = g.transform;
                g.transform.kids.Add(kc.transform);
            }
            return g;
        }
        // Serialized-like state: every field of stand-in types, public or [SerializeField] fields of
        // game types; references into the copied tree point at the copies, lists are copied.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is GameObject) return;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool mine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    if (!mine && (f.IsInitOnly || !Ser(f.FieldType) || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }
        static bool Ser(Type t)
        {
            if (t.IsArray) return Ser(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Ser(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
        }
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if (o != null && map.ContainsKey(o)) return map[o];
            if (v is Array a && !(v is string))
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l) n.Add(Remap(x, map));
                return n;
            }
            return v;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj as Object == null) return;
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj as Object == null) return;
            GameObject g = obj as GameObject;
            if (g != null)
            {
                if (g.Live) { g.self = false; Activation(g, false); }
                Gone(g);
                if (g.transform.p != null) g.transform.p.kids.Remove(g.transform); else roots.Remove(g);
                return;
            }
            Component c = (Component)obj;
            // Destroying a Transform silently does nothing in this stub, whereas Unity refuses it
            // with a logged error.
            if (c is Transform) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && c.go.Live && mb.enabled && mb.awoken) Call(mb, "OnDisable");
            if (mb != null && mb.awoken) Call(mb, "OnDestroy");
            c.destroyed = true;
            c.go.comps.Remove(c);
        }
        static void Gone(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
            g.destroyed = true;
            foreach (Component c in g.comps) c.destroyed = true;
            foreach (Transform k in g.transform.kids.ToArray()) Gone(k.gameObject);
        }

        internal static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.waitFor != null) { if (!c.waitFor.done) return; c.waitFor = null; }
                if (Time.time < c.until) return;
                IEnumerator e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { LogException(ex); c.done = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = e.Current;
                c.frame = Time.frameCount;
                if (y is IEnumerator n) { c.stack.Push(n); continue; }
                if (y is WaitForSeconds w) { c.until = Time.time + w.seconds; return; }
                if (y is Coroutine o) { c.waitFor = o; if (!o.done) return; }
                return;
            }
        }

        /// <summary>
        /// Only Start and Update are called in this stub; FixedUpdate and LateUpdate never run,
        /// unlike in Unity.
        /// </summary>
        public static void Frame()
        {
            Time.Advance();
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject r in roots.ToArray()) Gather(r, all);
            foreach (MonoBehaviour mb in all)
            {
                if (!Runs(mb)) continue;
                // Start runs just before the same script's first Update, so one script's Update
                // can run before another's Start in the same frame. Unity runs every pending Start
                // before any Update of that frame.
                if (!mb.started) { mb.started = true; Call(mb, "Start"); }
                if (Runs(mb)) Call(mb, "Update");
            }
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.frame != Time.frameCount && c.owner.go != null && c.owner.go.Live && !c.owner.destroyed) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
            Input.EndFrame();
        }
        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.go.Live; }
        static void Gather(GameObject g, List<MonoBehaviour> l)
        {
            if (!g.self || g.destroyed) return;
            foreach (Component c in g.comps) if (c is MonoBehaviour mb) l.Add(mb);
            foreach (Transform k in g.transform.kids) Gather(k.gameObject, l);
        }
    }
}
