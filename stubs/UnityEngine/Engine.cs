// Stand-in for the Unity engine: the player loop. It keeps the scene's objects, calls the
// scripts' magic methods (found by name on the runtime type), runs coroutines, trigger events,
// OnGUI and the destroys due each frame, clones prefab assets and loads the scenes the host
// registers. The host drives it one frame at a time with Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double due)> pendingDestroys = new List<(Object, double)>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> magic = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;

        /// <summary>Errors the scripts threw; Unity logs them and goes on, so does the stand-in.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static int Frame { get; private set; }
        internal static double Now;
        internal static bool Loaded = true;
        public static bool QuitRequested { get; internal set; }
        public static string CurrentScene { get; private set; }
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed).ToList();
        /// <summary>Coroutines or delayed destroys still running.</summary>
        public static bool Busy => coroutines.Any(c => !c.done) || pendingDestroys.Count > 0;

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.awoken = Loaded;
        }

        // ---------------------------------------------------------------- scenes
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys the current scene and builds the named one: objects first, then Awake.</summary>
        public static void LoadScene(string name)
        {
            Clear();
            CurrentScene = name;
            Loaded = false;
            scenes[name]();
            Loaded = true;
            foreach (var go in objects.ToList())
                if (go.transform.parent == null) AwakeTree(go);
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Removes every scene object, coroutine and pending event; time and input start over.</summary>
        public static void Clear()
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            touching.Clear();
            Errors.Clear();
            pendingScene = null;
            QuitRequested = false;
            Input.Reset();
            Frame = 0;
            Now = 0;
        }

        // ---------------------------------------------------------------- frame
        public static void Step()
        {
            Frame++;
            Now += Time.deltaTime;
            Input.BeginFrame();
            PhysicsStep();
            foreach (var b in Behaviours().Where(b => !b.started && b.gameObject.awoken))
            {
                if (!Alive(b)) continue;
                b.started = true;
                // Start is called as a plain method, so an IEnumerator Start is invoked but its
                // enumerator is dropped; unlike Unity, it never runs as a coroutine.
                Call(b, "Start");
            }
            // This frame loop sends no FixedUpdate or LateUpdate, which Unity calls on its scripts
            // every frame.
            foreach (var b in Behaviours().Where(b => b.started))
                if (Alive(b)) Call(b, "Update");
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.resumeFrame <= Frame && co.resumeTime <= Now + 1e-6) Resume(co);
            }
            coroutines.RemoveAll(c => c.done);
            GUILayout.BeginFrame();
            foreach (var b in Behaviours().Where(b => b.started))
                if (Alive(b)) Call(b, "OnGUI");
            GUILayout.EndFrame();
            foreach (var d in pendingDestroys.Where(d => d.due <= Now + 1e-6).ToList())
            {
                pendingDestroys.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => !o.destroyed && o.activeInHierarchy)
                   .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Alive(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        // ---------------------------------------------------------------- magic methods
        static MethodInfo Find(Type type, string name)
        {
            if (magic.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                     .FirstOrDefault(x => x.Name == name);
                if (m != null) break;
            }
            return magic[(type, name)] = m;
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var m = Find(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("[engine] " + e);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b) Call(b, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            if (!go.awoken)
            {
                go.awoken = true;
                foreach (var c in go.components.ToList())
                    if (!go.destroyed) Awake(c);
            }
            foreach (var child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        // ---------------------------------------------------------------- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) { co.done = true; Report(e); return; }
            co.resumeFrame = Frame + 1;
            // Any yielded value other than WaitForSeconds waits exactly one frame. Yielding a
            // nested coroutine or another yield instruction therefore does not wait for it to
            // finish, unlike Unity.
            co.resumeTime = co.routine.Current is WaitForSeconds w ? (float)(Now + w.seconds) : 0f;
        }

        // ---------------------------------------------------------------- destroy
        internal static void ScheduleDestroy(Object obj, float t) => pendingDestroys.Add((obj, Now + t));

        /// <summary>
        /// Destroying an object or component here sends no OnDisable or OnDestroy message, unlike
        /// Unity.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.parent = null;
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // ---------------------------------------------------------------- instantiate
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields(pair.Key, pair.Value, map);
            if (Loaded) AwakeTree(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            go.awoken = false;
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (var child in source.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                Vector3 offset = child.position - source.transform.position;
                cc.transform.parent = go.transform;
                // Only position is carried over for children. Their rotation stays at its default
                // in the clone, whereas Unity keeps each child's local rotation.
                cc.transform.position = offset;
            }
            return go;
        }

        /// <summary>Copies public and [SerializeField] fields (every field of the engine's own
        /// components), arrays and lists element by element, remapping references into the clone.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    // Public fields marked [NonSerialized] are still copied here, while Unity
                    // leaves them at their initial values in the clone.
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.Name == "started" || f.Name == "<gameObject>k__BackingField") continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList list when value.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) nl.Add(CopyValue(item, map));
                    return nl;
                default:
                    // Instances of plain [Serializable] classes fall through to here, so original
                    // and clone share one object. Unity gives the clone its own copy of such
                    // serialized nested data.
                    return value;
            }
        }

        // ---------------------------------------------------------------- queries
        internal static GameObject FindWithTag(string tag) =>
            objects.FirstOrDefault(o => !o.destroyed && o.tag == tag && o.activeInHierarchy);

        internal static IEnumerable<Collider2D> Colliders() =>
            objects.Where(o => o.activeInHierarchy)
                   .SelectMany(o => o.components.OfType<Collider2D>())
                   .Where(c => !c.destroyed && c.enabled);

        // ---------------------------------------------------------------- triggers
        static void PhysicsStep()
        {
            foreach (var body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
                body.Step();
            var all = Colliders().ToList();
            var moving = all.Where(c => c.attachedRigidbody != null).OrderBy(c => c.attachedRigidbody.moved).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            foreach (var d in moving)
            {
                foreach (var c in all)
                {
                    // A pair of two moving colliders is taken once, from the one with the lower id.
                    if (c.gameObject == d.gameObject || (c.attachedRigidbody != null && c.id < d.id)) continue;
                    if (!(c.isTrigger || d.isTrigger) || !d.Overlaps(c)) continue;
                    var key = c.id < d.id ? (c, d) : (d, c);
                    now.Add(key);
                    if (!touching.Contains(key) && !entered.Contains(key)) entered.Add(key);
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            // Only enter events are sent. Pairs that stay touching or separate raise no
            // OnTriggerStay2D or OnTriggerExit2D, both of which Unity would send.
            foreach (var (a, b) in entered)
            {
                Send(a, b);
                Send(b, a);
            }
        }

        static void Send(Collider2D to, Collider2D other)
        {
            if (to.destroyed || other.destroyed) return;
            foreach (var b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed) Call(b, "OnTriggerEnter2D", other);
        }
    }
}
