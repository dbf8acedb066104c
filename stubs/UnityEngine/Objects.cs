// Stand-in for the Unity engine: objects, components, lifecycle and the frame loop (no rendering).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null || obj.destroyed) return;
            Engine.destroys.Add((obj, Time.time + t));
            if (t <= 0f && obj is GameObject go) go.pendingDestroy = true;
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform))
                    for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (f.GetValue(c) is Object r && map.TryGetValue(r, out Object mapped)) f.SetValue(c, mapped);
            copy.transform.parent = parent;
            // The copy is always made active, unlike Unity, where a copy of an inactive original
            // stays inactive.
            copy.activeSelf = true;
            Engine.Activate(copy);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // Every field is copied shallowly, so lists and arrays stay shared with the
                // original. Unity instead copies only serialized fields and gives the copy its own
                // lists.
                var clone = (Component)c.MemberwiseClone();
                if (clone is MonoBehaviour b) { b.awoken = b.enabledCalled = b.started = false; }
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform)
                Clone(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        public static T FindFirstObjectByType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, pendingDestroy;
        /// <summary>
        /// Any string is accepted, unlike Unity, which throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
            if (Engine.building) Engine.built.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            if (value) { activeSelf = true; Engine.Activate(this); }
            else { Engine.Deactivate(this); activeSelf = false; }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                foreach (Type needed in r.types)
                    if (GetComponent(needed) == null) AddComponent(needed);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && !Engine.building && activeInHierarchy) Engine.Wake(b);
            return c;
        }

        public bool CompareTag(string t) => tag == t;

        /// <summary>
        /// Names are matched whole, whereas Unity also reads a '/' in the name as a path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it calls neither OnEnable nor OnDisable, unlike Unity's
        /// enabled property, which does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledCalled, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            if (c.Step()) Engine.coroutines.Add(c);
            return c;
        }

        public static void print(object message) => Console.WriteLine(message);

        internal void Call(string method, params object[] args)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, args.Select(a => a.GetType()).ToArray(), null)
                    ?? t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length
                            && x.GetParameters().Select((p, i) => p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
                if (m == null) continue;
                try { m.Invoke(this, args); }
                catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
                return;
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        float waitUntil;

        // Runs to the next yield; false when the routine has ended.
        internal bool Step()
        {
            // Only AsyncOperation and WaitForSeconds make a routine wait. A yielded Coroutine or
            // IEnumerator resumes it on the next frame, unlike Unity, which waits for the nested
            // routine to finish.
            if (routine.Current is AsyncOperation op && !op.isDone) return true;
            if (Time.time < waitUntil) return true;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Console.WriteLine(e); return false; }
            if (more && routine.Current is WaitForSeconds w) waitUntil = Time.time + w.seconds;
            return more;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal Type[] types;
        public RequireComponent(params Type[] types) { this.types = types; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    /// <summary>HOST: the engine's frame loop.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> built = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static bool building;
        internal static int frameCount;

        /// <summary>HOST: every live root object, the ones kept across loads included, in creation order.</summary>
        public static List<GameObject> RootObjects() => objects.Where(g => g.transform.parent == null).ToList();

        static IEnumerable<MonoBehaviour> Running() => objects.Where(g => g.activeInHierarchy && !g.pendingDestroy)
            .SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken).ToList();

        // Still active and enabled: an earlier callback of the same phase may have changed that.
        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.pendingDestroy;

        public static void Frame(float deltaTime = 0.02f)
        {
            frameCount++;
            SceneManager.LoadPending();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (Action a in nextFrame.ToList()) { nextFrame.Remove(a); a(); }
            foreach (MonoBehaviour b in Running())
                if (!b.started && Live(b)) { b.started = true; b.Call("Start"); }
            // FixedUpdate runs exactly once per frame with the frame's delta, unlike Unity, where
            // it runs zero or more times per frame at a fixed step.
            foreach (MonoBehaviour b in Running()) if (b.started && Live(b)) b.Call("FixedUpdate");
            Physics2D.Step(deltaTime);
            Physics.Step();
            // There is no LateUpdate phase, unlike Unity, which calls it after every Update.
            foreach (MonoBehaviour b in Running()) if (b.started && Live(b)) b.Call("Update");
            foreach (Coroutine c in coroutines.ToList())
                if (c.owner.destroyed || !c.Step()) coroutines.Remove(c);
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
        }

        internal static void Build(Action builder)
        {
            building = true;
            built.Clear();
            try { builder(); }
            finally { building = false; }
            foreach (GameObject g in built.ToList())
                if (!g.destroyed && g.activeInHierarchy) WakeOwn(g);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                if (g.activeInHierarchy) Deactivate(g);
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) b.Call("OnDestroy");
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
                g.transform.parent = null;
                objects.Remove(g);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.enabledCalled) { b.enabledCalled = false; b.Call("OnDisable"); }
                if (c is MonoBehaviour m && m.awoken) m.Call("OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
            if (!b.enabledCalled && !b.destroyed) { b.enabledCalled = true; b.Call("OnEnable"); }
        }

        static void WakeOwn(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
        }

        // Awake and OnEnable for every component of the tree that is now active.
        internal static void Activate(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            WakeOwn(g);
            foreach (Transform child in g.transform) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (b.enabledCalled) { b.enabledCalled = false; b.Call("OnDisable"); }
            foreach (Transform child in g.transform) Deactivate(child.gameObject);
        }
    }
}
