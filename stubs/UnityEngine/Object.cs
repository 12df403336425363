// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour): the scene list,
// lifecycle and message calls by name, activation, destroy, cloning, coroutines and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }
        public HideFlags hideFlags { get; set; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => (object)a == null ? IsNull(b) : (object)b == null ? a.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => (o == null || o is Object) && this == (Object)o;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        // Immediate: the object (with its children) or the component is gone and == null on return.
        public static void Destroy(Object obj)
        {
            // Unity defers the actual removal until after the current Update loop, so the object
            // still compares unequal to null for the rest of that frame; in this stub it is gone
            // at once.
            if (obj == null) return;
            // A Transform passed here is removed from its object like any other component, whereas
            // Unity refuses to destroy a Transform and logs an error instead.
            if (obj is GameObject g) g.DestroyTree();
            else if (obj is Component c) { c.gameObject.components.Remove(c); c.Kill(); }
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.keep = true;
        }

        public static Object Instantiate(Object original) => Clone(original, null, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

        // Copies the hierarchy and components, points references into the source at the copy, then wakes the copy.
        static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = source.CloneTree(null, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position ?? source.transform.position;
            root.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (root.activeInHierarchy) root.Propagate(true);
            return map[original];
        }

        // Serialized state: public fields of scripts, every field of engine components; Behaviour.enabled.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Private script fields marked SerializeField are not copied here, unlike Unity, and a
            // List or other object held in a field ends up shared with the original rather than
            // rebuilt as a new instance the way Unity's serializer does it.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || t.Assembly == typeof(Object).Assembly))
                        f.SetValue(to, Remap(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (!(value is Array a) || a.Rank != 1) return value;
            Array copy = (Array)a.Clone();
            for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, keep, isAsset;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = new Transform();
            Attach(transform);
            transform.awoken = true;
        }

        internal bool activeInHierarchy => activeSelf && !destroyed && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public AudioSource audio => GetComponent<AudioSource>();
        public GUIText guiText => GetComponent<GUIText>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
        public Renderer renderer => GetComponent<Renderer>();

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) if (c is T found) return found;
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            if (activeInHierarchy) c.Wake();
            return c;
        }

        internal void Attach(Component c) { c.owner = this; components.Add(c); }

        void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Propagate(!was);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        // The subtree's effective activity changed: Awake/OnEnable or OnDisable on each component.
        internal void Propagate(bool on)
        {
            foreach (Component c in components.ToArray())
                if (!c.destroyed) { if (on) c.Wake(); else c.Sleep(); }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Propagate(on);
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray()) c.Kill();
            transform.parent?.children.Remove(transform);
            all.Remove(this);
            destroyed = true;
        }

        // A prefab: out of the scene, never woken; Instantiate makes live copies.
        internal void MakeAsset()
        {
            isAsset = true;
            all.Remove(this);
            foreach (Transform child in transform.children) child.gameObject.MakeAsset();
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            map[this] = g;
            map[transform] = g.transform;
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in transform.children) child.gameObject.CloneTree(g.transform, map);
            return g;
        }

        /// <summary>
        /// The options argument is ignored in this stub: a message that no script handles is
        /// silently dropped, while Unity logs an error for it when RequireReceiver is passed.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options) => Deliver(methodName, false, null);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Deliver(methodName, true, value);

        // Every script on an active object gets the call; disabled scripts too, as in Unity.
        void Deliver(string methodName, bool hasArg, object value)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed) m.Message(methodName, hasArg, value);
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject g in all.ToArray())
            {
                if (g.name != parts[0] || !g.activeInHierarchy || (name.StartsWith("/") && g.transform.parent != null)) continue;
                Transform t = g.transform;
                for (int i = 1; t != null && i < parts.Length; i++) t = t.children.Find(c => c.name == parts[i] && c.gameObject.activeInHierarchy);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>
        /// A tag name that was never defined just gives null here, where Unity throws an exception
        /// because the tag is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => all.Find(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, enableCalled, dying;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }

        public Animation animation => GetComponent<Animation>();
        public Camera camera => GetComponent<Camera>();
        public Collider collider => GetComponent<Collider>();
        public GUIText guiText => GetComponent<GUIText>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public T GetComponent<T>() where T : Component => owner.GetComponent<T>();

        bool Script(out MonoBehaviour m) { m = this as MonoBehaviour; return m != null; }
        bool Enabled => !(this is Behaviour b) || b.isEnabled;

        // OnEnable/OnDisable only when the script's live state (awake, enabled, object active) changes.
        internal void Refresh()
        {
            bool on = awoken && !destroyed && Enabled && owner.activeInHierarchy;
            if (on == enableCalled || !Script(out MonoBehaviour m)) return;
            enableCalled = on;
            m.Message(on ? "OnEnable" : "OnDisable");
        }

        internal void Wake()
        {
            if (!awoken) { awoken = true; if (Script(out MonoBehaviour m)) m.Message("Awake"); }
            Refresh();
        }

        internal void Sleep()
        {
            (this as MonoBehaviour)?.StopRoutines();
            Refresh();
        }

        // A Destroy of the same object from its own OnDisable/OnDestroy does nothing more, as in Unity.
        internal void Kill()
        {
            if (destroyed || dying) return;
            dying = true;
            if (Script(out MonoBehaviour m))
            {
                if (enableCalled) { enableCalled = false; m.Message("OnDisable"); }
                if (awoken) m.Message("OnDestroy");
                m.StopRoutines();
                MonoBehaviour.timers.RemoveAll(t => t.owner == m);
            }
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                Refresh();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal sealed class Timer { internal MonoBehaviour owner; internal string method; internal float at, repeat; internal int frame; }

        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal bool started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            timers.Add(new Timer { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate, frame = Time.frameCount });
        public void CancelInvoke(string methodName) => timers.RemoveAll(t => t.owner == this && t.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because '" + name + "' is inactive"); return null; }
            var co = new Coroutine(this, routine);
            routines.Add(co);
            co.Step();
            return co;
        }

        internal void StopRoutines() { foreach (Coroutine co in routines) if (co.owner == this) co.done = true; }

        // Calls the method found by name on this script (private and inherited included); an IEnumerator result runs as a coroutine.
        internal bool Message(string methodName, bool hasArg = false, object arg = null)
        {
            MethodInfo m = hasArg ? Lookup(GetType(), methodName, 1) : null;
            if (m != null)
            {
                Type p = m.GetParameters()[0].ParameterType;
                if (arg == null ? p.IsValueType : !p.IsInstanceOfType(arg)) m = null;
            }
            object[] args = m != null ? new[] { arg } : null;
            m = m ?? Lookup(GetType(), methodName, 0);
            if (m == null) return false;
            try
            {
                if (m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e) StartCoroutine(e);
            }
            catch (Exception e) { Debug.LogError(e); }
            return true;
        }

        static MethodInfo Lookup(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                               x => x.Name == name && !x.IsGenericMethod && x.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = m;
        }

        internal static void RunRoutines()
        {
            foreach (Coroutine co in routines.ToArray()) if (co.Ready) co.Step();
            routines.RemoveAll(c => c.done);
        }

        // Due timers fire once per frame; a new timer waits for the next frame.
        internal static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (!timers.Contains(t) || t.frame == Time.frameCount || Time.time < t.at - 1e-5f) continue;
                if (t.repeat >= 0) t.at += t.repeat; else timers.Remove(t);
                if (!t.owner.Message(t.method)) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        float wakeAt;
        Coroutine waitFor;
        int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready => !done && frame < Time.frameCount && Time.time >= wakeAt - 1e-5f && (waitFor == null || waitFor.done);

        // Runs to the next yield: null = next frame, WaitForSeconds = scaled time, IEnumerator = nested, Coroutine = its end.
        internal void Step()
        {
            frame = Time.frameCount;
            waitFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); break; }
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                // Unity resumes WaitForEndOfFrame after rendering and WaitForFixedUpdate after the
                // physics step; any such yielded value only waits for the next Frame in this stub.
                if (y is WaitForSeconds w) wakeAt = Time.time + w.seconds;
                else waitFor = y as Coroutine;
                return;
            }
            done = true;
        }
    }
}
