// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, the frame loop
// and the copying that Instantiate does. Not the engine; just enough of it for the plug-in to run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        internal static readonly List<Object> all = new List<Object>();
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string m_name = "";
        [NonSerialized] public HideFlags hideFlags;

        public Object() { all.Add(this); }

        public virtual string name { get => m_name; set => m_name = value; }

        public override string ToString() => name + " (" + GetType().Name + ")";

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, null) || a.destroyed ? ReferenceEquals(b, null) || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static void Destroy(Object obj) { if (obj) EngineHost.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = (T)Clone(original, parent);
            Transform t = copy is GameObject g ? g.transform : ((Component)(object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            all.OfType<T>().Where(o => o is Component c && c && c.gameObject != null && c.gameObject.activeInHierarchy).ToArray();

        static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject go) return CloneTree(go, parent);
            if (original is Component c) return CloneTree(c.gameObject, parent).GetComponents<Component>()[Array.IndexOf(c.gameObject.GetComponents<Component>(), c)];
            Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
            all.Add(copy);
            copy.name = original.name + "(Clone)";
            CopyFields(original, copy, new Dictionary<object, object>(), typeof(Object));
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent)
        {
            var map = new Dictionary<object, object>();
            var pairs = new List<(Component, Component)>();
            GameObject root = CopyObject(source, parent, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map, typeof(Component));
            foreach (var (_, to) in pairs) EngineHost.Awake(to);
            return root;
        }

        static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name) { activeSelf = source.activeSelf };
            go.transform.SetParent(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = go;
                go.components.Add(copy);
                if (copy is Behaviour b) b.enabled = ((Behaviour)c).enabled;
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in source.transform.children.ToArray()) CopyObject(child.gameObject, go.transform, map, pairs);
            return go;
        }

        /// <summary>Copies every field declared below <paramref name="stop"/>: objects inside the copied
        /// hierarchy are mapped to their copies, lists, arrays and serializable classes are copied.</summary>
        internal static void CopyFields(object from, object to, Dictionary<object, object> map, Type stop)
        {
            // Private fields are copied too unless marked NonSerialized, and reference objects of
            // a type that is not serializable are shared rather than copied (see CopyValue);
            // Unity's Instantiate copies only serialized fields (public or marked SerializeField)
            // and leaves the rest at their initial values.
            for (Type t = from.GetType(); t != null && t != stop && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (map.TryGetValue(value, out object done)) return done;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (!value.GetType().IsSerializable) return value;
            object plain = RuntimeHelpers.GetUninitializedObject(value.GetType());
            map[value] = plain;
            CopyFields(value, plain, map, typeof(object));
            return plain;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset, dontDestroy;
        [NonSerialized] internal int scene = SceneManagement.SceneManager.active.handle;
        [NonSerialized] public bool activeSelf = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform { m_gameObject = this };
            components.Add(t);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => !destroyed && !transform.root.gameObject.isAsset && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only sets the flag. Turning an object on here sends no OnEnable, and it runs no
        /// Awake for components that were added while the object was inactive; Unity does both.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            components.Add(c);
            EngineHost.Awake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        /// <summary>
        /// This includes components on inactive objects, and GetComponentInChildren uses it too;
        /// Unity's versions without includeInactive skip those objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => transform.Walk().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                foreach (T c in t.gameObject.components.OfType<T>()) return c;
            return default;
        }

        /// <summary>Finds an active scene object by its path from a root, "Root/Child/Grandchild".</summary>
        public static GameObject Find(string path)
        {
            // A name without a slash is matched only against scene roots, and only the root's
            // active state is checked; Unity finds an active object of that name at any depth.
            string[] parts = path.Split('/');
            foreach (GameObject root in EngineHost.SceneRoots().Where(g => g.name == parts[0] && g.activeInHierarchy))
            {
                Transform t = root.transform;
                for (int i = 1; t != null && i < parts.Length; i++) t = t.children.FirstOrDefault(c => c.name == parts[i]);
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;
        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;
        public override string name { get => m_gameObject != null ? m_gameObject.name : base.name; set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; } }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [NonSerialized] public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(string methodName)
        {
            Coroutine c = StartCoroutine((IEnumerator)EngineHost.FindMethod(GetType(), methodName).Invoke(this, null));
            c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(string methodName) =>
            EngineHost.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            if (c.Advance()) EngineHost.coroutines.Add(c);
            return c;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal float resumeAt;
        internal int frame;

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        internal bool Advance()
        {
            if (!routine.MoveNext()) return false;
            frame = EngineHost.frame;
            // Only WaitForSeconds and WaitUntil are understood here. Any other yielded value, a
            // nested IEnumerator or Coroutine included, resumes on the next frame, whereas Unity
            // waits for a nested coroutine to finish.
            if (routine.Current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
            return true;
        }

        /// <summary>Resumes no earlier than the next frame.</summary>
        internal bool Ready() => frame < EngineHost.frame && (routine.Current is WaitUntil u ? u.predicate() : Time.time >= resumeAt);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    public sealed class Transform : Component
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] public Vector3 localPosition;
        [NonSerialized] public Quaternion localRotation = Quaternion.identity;
        [NonSerialized] public Vector3 localScale = Vector3.one;

        public Transform parent { get => m_parent; set => SetParent(value); }
        public Transform root => m_parent == null ? this : m_parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // The parent's scale is ignored here: Unity scales localPosition by the parent's lossy
            // scale before rotating it, so the results differ under any scaled parent.
            get => m_parent == null ? localPosition : m_parent.position + m_parent.rotation * localPosition;
            set => localPosition = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
        }

        public Quaternion rotation
        {
            get => m_parent == null ? localRotation : m_parent.rotation * localRotation;
            set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            m_parent?.children.Remove(this);
            m_parent = newParent;
            newParent?.children.Add(this);
            position = p;
            rotation = r;
        }

        internal IEnumerable<Transform> Walk() => new[] { this }.Concat(children.ToArray().SelectMany(c => c.Walk()));
    }

    /// <summary>
    /// The engine's part that the host drives: frame steps, collision delivery and the log.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;
        internal static int frame;

        /// <summary>Every line written through Debug.Log, LogWarning and LogError.</summary>
        public static readonly List<string> Log = new List<string>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message method; an exception is logged and the frame goes on, as in the engine.</summary>
        static void Send(Component c, string message, params object[] args)
        {
            try { FindMethod(c.GetType(), message)?.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour && c.gameObject.activeInHierarchy) Send(c, "Awake");
        }

        static MonoBehaviour[] Running() =>
            Object.all.OfType<MonoBehaviour>().Where(b => b && b.enabled && b.gameObject != null && b.gameObject.activeInHierarchy).ToArray();

        internal static IEnumerable<GameObject> SceneRoots() =>
            Object.all.OfType<GameObject>().Where(g => g && !g.isAsset && g.transform.parent == null).ToArray();

        /// <summary>One frame: fixed steps for the time passed, Start for new behaviours, Update,
        /// the coroutines, then the objects destroyed during the frame go.</summary>
        public static void Step(float deltaTime = 0.02f)
        {
            // The only messages sent are FixedUpdate, Start and Update here, plus Awake and
            // OnCollisionEnter elsewhere; unlike Unity, OnEnable, OnDisable, LateUpdate and
            // OnDestroy never run.
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            for (; fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f; fixedTime += Time.fixedDeltaTime)
                foreach (MonoBehaviour b in Running()) if (b) Send(b, "FixedUpdate");
            foreach (MonoBehaviour b in Running()) if (b && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Running()) if (b && b.started) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.Ready() && !Resume(c)) coroutines.Remove(c);
            EndOfFrame();
        }

        static bool Resume(Coroutine c)
        {
            try { return c.Advance(); }
            catch (Exception e) { Debug.LogError(e); return false; }
        }

        /// <summary>Runs frames until <paramref name="seconds"/> of game time have passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime);
        }

        internal static void EndOfFrame()
        {
            foreach (Object o in destroyQueue.ToArray()) Remove(o);
            destroyQueue.Clear();
        }

        internal static void Remove(Object o)
        {
            if (o is GameObject g)
            {
                g.transform.SetParent(null);
                foreach (Transform t in g.transform.Walk().ToArray())
                    foreach (Component c in t.gameObject.components) Gone(c);
                foreach (Transform t in g.transform.Walk().ToArray()) Gone(t.gameObject);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                Gone(c);
            }
            else Gone(o);
        }

        static void Gone(Object o)
        {
            o.destroyed = true;
            Object.all.Remove(o);
        }

        /// <summary>Delivers a collision to the behaviours of both colliders' objects.</summary>
        public static void Collide(Collider a, Collider b)
        {
            foreach (MonoBehaviour m in a.gameObject.GetComponents<MonoBehaviour>()) Send(m, "OnCollisionEnter", new Collision(b));
            foreach (MonoBehaviour m in b.gameObject.GetComponents<MonoBehaviour>()) Send(m, "OnCollisionEnter", new Collision(a));
        }
    }
}
