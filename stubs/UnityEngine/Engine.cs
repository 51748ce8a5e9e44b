// Stand-in for the Unity engine's player loop: the loaded scene, assets, frames, coroutines and Invokes,
// scene loading and trigger messages. The start (play/) and the tests drive it; Unity has no such class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string invoke;
            public double at;
            public int frame;
            public bool done;
        }

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();
        internal static string sceneToLoad;
        static bool building;
        static double now;
        static int frame;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;
        public static string sceneName { get; private set; }

        /// <summary>Every object of the loaded scene, active or not, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => scene.Where(g => !g.destroyed);

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        /// <summary>Takes the object and its children out of the scene: a prefab, never updated or found.</summary>
        public static GameObject Asset(GameObject go)
        {
            go.asset = true;
            scene.Remove(go);
            foreach (var child in go.transform.children) Asset(child.gameObject);
            return go;
        }

        public static void RegisterResource(string path, GameObject asset) => resources[path] = Asset(asset);

        internal static Object Load(string path, Type type) =>
            resources.TryGetValue(path, out var go) ? go.components.FirstOrDefault(type.IsInstanceOfType) : null;

        /// <summary>An input button, down in the next frame only.</summary>
        public static void Press(string button) => pressed.Add(button);

        internal static void Add(GameObject go) => scene.Add(go);

        /// <summary>Awake for components of an active scene object and its children, once.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || go.asset || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken) continue;
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            foreach (var child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Copy(root, map);
            copy.name = root.name + "(Clone)";
            copy.transform.position = position ?? root.transform.position;
            copy.transform.rotation = rotation ?? root.transform.rotation;
            foreach (var c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), map));
            Wake(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1))
            {
                var clone = (Component)c.ShallowCopy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour mb) mb.awoken = mb.started = false;
                clone.Cloned();
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in source.transform.children) Copy(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        /// <summary>References that lead inside the original lead to the clone's own parts.</summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        /// <summary>Calls a message method by name, as Unity does; an exception is logged and play goes on.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            if (method == null) return false;
            var parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null
                : new[] { value == null || parameters[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, parameters[0].ParameterType) };
            try { method.Invoke(mb, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string invoke, float delay)
        {
            var r = new Routine { owner = owner, body = body, invoke = invoke, at = now + delay, frame = frame };
            routines.Add(r);
            if (body != null) Step(r);
        }

        static void Step(Routine r)
        {
            if (r.invoke != null)
            {
                r.done = true;
                Call(r.owner, r.invoke, null);
                return;
            }
            bool more = false;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }
            r.done = !more;
            r.frame = frame;
            r.at = more && r.body.Current is WaitForSeconds w ? now + w.seconds : -1;
        }

        internal static void EndInactiveRoutines()
        {
            foreach (var r in routines)
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) r.done = true;
            routines.RemoveAll(r => r.done);
        }

        /// <summary>
        /// One frame of 1/60 s: Start, Update, engine components, coroutines and Invokes, end of frame. Routines of
        /// deactivated objects were ended by SetActive, those of destroyed ones go at the end of the frame.
        /// </summary>
        public static void Frame()
        {
            frame++;
            now += Time.deltaTime;
            down = pressed;
            pressed = new HashSet<string>();
            var live = Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            bool Runs(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;
            // Unlike Unity, a frame calls only Start and Update on scripts, with no FixedUpdate or
            // LateUpdate, and each frame lasts Time.deltaTime, a fixed timeScale/60 here.
            foreach (var mb in live.OfType<MonoBehaviour>())
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            foreach (var mb in live.OfType<MonoBehaviour>())
                if (mb.started && Runs(mb)) Call(mb, "Update", null);
            foreach (var c in live)
                if (c && c.gameObject.activeInHierarchy) c.Tick();
            foreach (var r in routines.ToList())
                if (!r.done && (r.at < 0 ? frame > r.frame : now >= r.at - 1e-6)) Step(r);
            EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !quit; i--) Frame();
        }

        /// <summary>The end of a frame: destroyed objects go, then a scene asked for is loaded.</summary>
        public static void EndFrame()
        {
            foreach (var o in doomed.ToList())
            {
                if (o is GameObject go) Kill(go);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            doomed.Clear();
            EndInactiveRoutines();
            if (sceneToLoad == null) return;
            sceneName = sceneToLoad;
            sceneToLoad = null;
            // Every object in the scene is destroyed and every coroutine and Invoke is dropped;
            // nothing is spared as Unity spares objects marked DontDestroyOnLoad.
            foreach (var go in scene.ToList()) Kill(go);
            routines.Clear();
            Console.WriteLine("Scene loaded: " + sceneName);
            if (!builders.TryGetValue(sceneName, out var build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: no builder for it");
                return;
            }
            building = true;
            build();
            building = false;
            foreach (var go in scene.Where(g => g.transform.parent is null).ToList()) Wake(go);
        }

        /// <summary>
        /// Destroying here only flags the object, its components and its children and drops them
        /// from the scene; unlike Unity, no OnDisable or OnDestroy message is sent.
        /// </summary>
        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
            go.transform.parent = null;
            scene.Remove(go);
        }

        /// <summary>
        /// The physics engine's report that two colliders meet, stay or part: the message goes to both
        /// objects, each with the other's collider. Returns why not when a collider is missing or off.
        /// </summary>
        public static string Trigger(string message, GameObject a, GameObject b)
        {
            var ca = a.GetComponent<Collider>();
            var cb = b.GetComponent<Collider>();
            // Unlike Unity's physics, the colliders need no isTrigger, no Rigidbody and no
            // overlap: any two enabled colliders can be made to meet.
            if (!ca || !cb) return "no collider on " + (ca ? b.name : a.name);
            if (!ca.enabled || !cb.enabled) return "the collider of " + (ca.enabled ? b.name : a.name) + " is off";
            foreach (var mb in a.components.OfType<MonoBehaviour>().ToList()) Call(mb, message, cb);
            foreach (var mb in b.components.OfType<MonoBehaviour>().ToList()) Call(mb, message, ca);
            return null;
        }
    }
}
