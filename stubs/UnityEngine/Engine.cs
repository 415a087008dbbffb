// Stand-in for the Unity player loop (UnityEngine): registry of live objects, messages in Unity's order, coroutines, Invoke,
// Instantiate, Destroy, scene loading with the set-ups a host registers, and blank placeholders for unassigned serialized references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static List<AsyncOperation> asyncs = new List<AsyncOperation>();
        static List<(string scene, bool additive)> sceneRequests = new List<(string, bool)>();
        static readonly Dictionary<string, Action> setups = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int batchDepth;
        static List<Component> batchAdded = new List<Component>();
        static string settingUpScene;

        /// <summary>Raised once a frame after Update, coroutines and LateUpdate (tween and input stand-ins hook here).</summary>
        public static event Action onFrame;
        /// <summary>Raised when a fresh engine is started.</summary>
        public static event Action onReset;
        /// <summary>Every exception a script threw, as Unity's console would show it.</summary>
        public static readonly List<string> errors = new List<string>();
        public static string activeScene = "";
        public static readonly List<string> loadedScenes = new List<string>();

        // ---------------------------------------------------------------- scenes
        public static void registerScene(string name, Action setup) { setups[name] = setup; }

        /// <summary>Loads a scene now (the host's start). Game code goes through SceneManager, which loads at the end of the frame.</summary>
        public static void loadScene(string name, bool additive = false)
        {
            if (!additive)
            {
                foreach (GameObject g in objects.ToArray())
                    if (g.alive && !g.asset && !g.dontDestroy && g.transform.parent == null) destroyNow(g);
                loadedScenes.Clear();
                activeScene = name;
            }
            loadedScenes.Add(name);
            Debug.Log("[scene] " + name + (additive ? " (added)" : ""));
            // A scene is filled only by the set-up a host registered under its name. An
            // unregistered name still clears the current scene and loads an empty one with a log
            // line, unlike Unity, which reports an error for a scene missing from the build and
            // loads nothing.
            if (!setups.TryGetValue(name, out Action setup))
            {
                Debug.Log("Scene '" + name + "' has no set-up here; nothing is loaded into it.");
                return;
            }
            settingUpScene = name;
            beginBatch();
            try { setup(); }
            catch (Exception e) { report(e); }
            finally { settingUpScene = null; endBatch(true); }
        }
        internal static void requestScene(string name, bool additive) => sceneRequests.Add((name, additive));
        internal static AsyncOperation loadAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            asyncs.Add(op);
            return op;
        }

        // ---------------------------------------------------------------- frames
        public static void step()
        {
            // Frame time here is fixed at 1/targetFrameRate, or 1/60 when none is set, instead of
            // Unity's measured time. At 60 fps and timeScale 0.5, deltaTime is about 0.0083, and
            // Time.time grows by that much on each step.
            float fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
            Time.unscaledDeltaTime = 1f / fps;
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += Time.unscaledDeltaTime;
            Time.frameCount++;

            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (mb.alive && mb.onEnabled && !mb.started) { mb.started = true; send(mb, "Start", null); }
            }
            Physics.sendMouseEvents();
            // Here FixedUpdate runs exactly once per step, and the physics step runs only after
            // Update. Unity instead runs FixedUpdate zero or more times per frame and simulates
            // physics, with its trigger and collision messages, right after FixedUpdate and before
            // Update.
            forRunning("FixedUpdate");
            forRunning("Update");
            Physics.step();
            runInvokes();
            runCoroutines(false);
            foreach (AsyncOperation op in asyncs.ToArray())
            {
                // Async loads here gain 0.3 progress a frame up to 0.9, whatever the scene's size;
                // the scene then loads at the end of that frame and isDone is set. In Unity,
                // progress follows the real loading.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f)
                {
                    asyncs.Remove(op);
                    sceneRequests.Add((op.scene, false));
                    completing.Add(op);
                }
            }
            forRunning("LateUpdate");
            onFrame?.Invoke();
            GUILayout.labels.Clear();
            forRunning("OnGUI");
            runCoroutines(true);
            foreach (var d in doomed.ToArray())
                if (d.at <= Time.time) { doomed.Remove(d); if (d.obj) destroyNow(d.obj); }
            var requests = sceneRequests.ToArray();
            sceneRequests.Clear();
            foreach (var r in requests) loadScene(r.scene, r.additive);
            foreach (AsyncOperation op in completing) { op.progress = 1; op.isDone = true; }
            completing.Clear();
            behaviours.RemoveAll(m => !m.alive);
            objects.RemoveAll(g => g.destroyed);
            Input.endFrame();
            PlayerPrefs.flush();
        }
        static readonly List<AsyncOperation> completing = new List<AsyncOperation>();

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void run(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds - 1e-4f;
            do step(); while (Time.realtimeSinceStartup < end);
        }

        static void forRunning(string message)
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (mb.alive && mb.onEnabled && mb.started) send(mb, message, null);
            }
        }

        /// <summary>Starts a fresh engine: every object, clock, input and scene is dropped, PlayerPrefs is read again.</summary>
        public static void reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects = new List<GameObject>();
            behaviours = new List<MonoBehaviour>();
            coroutines = new List<Coroutine>();
            invokes.Clear(); doomed.Clear(); leftEmpty.Clear(); asyncs.Clear(); completing.Clear(); sceneRequests.Clear(); errors.Clear();
            setups.Clear(); loadedScenes.Clear(); activeScene = "";
            batchDepth = 0; batchAdded = new List<Component>();
            Time.reset();
            Application.targetFrameRate = -1;
            Application.quitRequested = false;
            Input.reset();
            Physics.reset();
            PlayerPrefs.reload();
            onReset?.Invoke();
        }

        // ---------------------------------------------------------------- objects
        internal static void register(GameObject g)
        {
            g.sceneName = settingUpScene ?? activeScene;
            objects.Add(g);
        }
        /// <summary>Every live object of the loaded scenes (prefab assets aside).</summary>
        public static IEnumerable<GameObject> allObjects() => objects.Where(g => g.alive && !g.asset).ToArray();
        internal static bool isEngineType(Type t) => t.Assembly == typeof(Engine).Assembly;

        /// <summary>Marks a host-built object as a prefab asset: it gets no messages and outlives scene loads.</summary>
        public static GameObject asset(GameObject g)
        {
            g.asset = true;
            return g;
        }

        static readonly HashSet<(Component, string)> leftEmpty = new HashSet<(Component, string)>();
        /// <summary>Leaves these serialized fields empty (None in the inspector) instead of giving them placeholders.</summary>
        public static void empty(Component c, params string[] fields) { foreach (string f in fields) leftEmpty.Add((c, f)); }

        static void beginBatch() { batchDepth++; }
        static void endBatch(bool fill)
        {
            if (--batchDepth > 0) return;
            List<Component> added = batchAdded;
            batchAdded = new List<Component>();
            if (fill)
                foreach (MonoBehaviour mb in added.OfType<MonoBehaviour>().ToArray())
                    if (!isEngineType(mb.GetType())) fillPlaceholders(mb);
            foreach (MonoBehaviour mb in added.OfType<MonoBehaviour>())
                if (mb.alive && mb.gameObject.activeInHierarchy) wake(mb);
        }

        internal static void componentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (batchDepth > 0) batchAdded.Add(mb);
            else if (mb.gameObject.activeInHierarchy) wake(mb);
        }

        static void wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; send(mb, "Awake", null); }
            if (mb.alive && mb.enabled && !mb.onEnabled && mb.gameObject.activeInHierarchy) { mb.onEnabled = true; send(mb, "OnEnable", null); }
        }

        static void disable(MonoBehaviour mb)
        {
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            send(mb, "OnDisable", null);
        }

        internal static void activeChanged(GameObject g, bool nowActive)
        {
            if (batchDepth > 0 && nowActive) return;
            foreach (GameObject o in subtree(g, true))
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (nowActive) wake(mb);
                    else { disable(mb); stopCoroutines(c => c.owner == mb); }
                }
        }
        internal static void enabledChanged(MonoBehaviour mb)
        {
            if (mb.enabled) { if (batchDepth == 0 && mb.gameObject.activeInHierarchy) wake(mb); }
            else disable(mb);
        }

        static List<GameObject> subtree(GameObject g, bool onlyActiveSelf)
        {
            var list = new List<GameObject>();
            void walk(GameObject o)
            {
                list.Add(o);
                foreach (Transform c in o.transform.children.ToArray())
                    if (!onlyActiveSelf || c.gameObject.activeSelfFlag) walk(c.gameObject);
            }
            walk(g);
            return list;
        }

        internal static void destroyLater(Object obj, float t) => doomed.Add((obj, Time.time + t));
        internal static void destroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                List<GameObject> all = subtree(g, false);
                foreach (GameObject o in all)
                    foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToArray()) disable(mb);
                foreach (GameObject o in all)
                    foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToArray())
                        if (mb.awoken && !mb.destroyed) send(mb, "OnDestroy", null);
                foreach (GameObject o in all)
                {
                    o.destroyed = true;
                    foreach (Component c in o.components) c.destroyed = true;
                }
                g.transform.parent?.children.Remove(g.transform);
                dropRunning(m => all.Contains(m.gameObject));
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    disable(mb);
                    if (mb.awoken) send(mb, "OnDestroy", null);
                    dropRunning(m => m == mb);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void dropRunning(Func<MonoBehaviour, bool> which)
        {
            stopCoroutines(c => which(c.owner));
            invokes.RemoveAll(i => which(i.mb));
        }

        internal static Transform placeholderChild(Transform parent, string name)
        {
            var g = new GameObject(name) { placeholder = true };
            g.sceneName = parent.gameObject.sceneName;
            g.transform.SetParent(parent, false);
            return g.transform;
        }

        // ---------------------------------------------------------------- placeholders
        static readonly Type[] notFilled = { typeof(Collider), typeof(Rigidbody) };
        static bool serialized(FieldInfo f) =>
            f.IsPublic && !f.IsStatic && !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && f.GetCustomAttribute<HideInInspector>() == null;
        static IEnumerable<FieldInfo> fieldsOf(Type t, Func<FieldInfo, bool> which)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (which(f)) yield return f;
        }

        /// <summary>
        /// Unlike Unity, which leaves an unassigned reference null, scene set-up gives each empty
        /// public serialized field of an engine type a placeholder. GameObject and component fields
        /// get a new child object named after the field, and null or destroyed array slots are
        /// named by field and index, so an empty eff slot 2 becomes child eff2. Other engine Object
        /// types get a fresh instance. Collider and Rigidbody fields, types outside Engine's
        /// assembly and fields listed through empty() stay null.
        /// </summary>
        static void fillPlaceholders(MonoBehaviour mb)
        {
            foreach (FieldInfo f in fieldsOf(mb.GetType(), serialized))
            {
                if (leftEmpty.Contains((mb, f.Name))) continue;
                Type t = f.FieldType;
                object v = f.GetValue(mb);
                if (t.IsArray)
                {
                    var arr = (Array)v ?? Array.CreateInstance(t.GetElementType(), 0);
                    for (int i = 0; i < arr.Length; i++)
                        if (arr.GetValue(i) is null or Object { alive: false } && fillable(t.GetElementType()))
                            arr.SetValue(make(t.GetElementType(), f.Name + i, mb.gameObject), i);
                    f.SetValue(mb, arr);
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    if (v == null) f.SetValue(mb, Activator.CreateInstance(t));
                }
                else if (v == null && fillable(t)) f.SetValue(mb, make(t, f.Name, mb.gameObject));
            }
        }
        static bool fillable(Type t) =>
            typeof(Object).IsAssignableFrom(t) && isEngineType(t) && !notFilled.Any(n => n.IsAssignableFrom(t))
            && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);

        static object make(Type t, string name, GameObject owner)
        {
            if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
            {
                var asset = (Object)Activator.CreateInstance(t);
                asset.name = name;
                return asset;
            }
            Transform child = placeholderChild(owner.transform, name);
            if (t == typeof(GameObject)) return child.gameObject;
            if (typeof(Transform).IsAssignableFrom(t)) return child;
            if (t == typeof(Renderer)) t = typeof(MeshRenderer);
            if (t == typeof(UI.Graphic)) t = typeof(UI.Image);
            return t.IsAbstract ? null : child.gameObject.AddComponent(t);
        }

        // ---------------------------------------------------------------- instantiate
        internal static Object instantiate(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.shallowClone();
                copy.name = original.name;
                return copy;
            }
            beginBatch();
            var map = new Dictionary<Object, Object>();
            GameObject clone = cloneTree(src, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component sc && !(sc is Transform)) copyFields(sc, (Component)pair.Value, map);
            clone.name = src.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, false);
            if (pos.HasValue) { clone.transform.position = pos.Value; clone.transform.rotation = rot.Value; }
            endBatch(false);
            return map.TryGetValue(original, out Object o) ? o : clone;
        }

        static GameObject cloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, placeholder = src.placeholder };
            g.activeSelfFlag = src.activeSelfFlag;
            map[src] = g;
            map[src.transform] = g.transform;
            Transform st = src.transform, gt = g.transform;
            gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
            if (parent != null) gt.SetParent(parent, false);
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = g.AddComponent(c.GetType());
            foreach (Transform ch in st.children.ToArray()) cloneTree(ch.gameObject, gt, map);
            return g;
        }

        static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = isEngineType(from.GetType());
            // Instantiate here never fills placeholders, and for game scripts it copies only
            // public fields, including [NonSerialized] ones. Unity also copies private
            // [SerializeField] fields and skips [NonSerialized] ones.
            foreach (FieldInfo f in fieldsOf(from.GetType(), f => !f.IsStatic && (engine || f.IsPublic)))
                f.SetValue(to, remap(f.GetValue(from), map));
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            if (from is Collider fc) ((Collider)to).enabled = fc.enabled;
        }
        static object remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(remap(na.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) nl.Add(remap(e, map));
                    return nl;
                case IDictionary d:
                    var nd = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in d) nd[e.Key] = e.Value;
                    return nd;
                default: return v;
            }
        }

        // ---------------------------------------------------------------- messages
        static MethodInfo find(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type x = t; x != null && m == null && x != typeof(MonoBehaviour); x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(i => i.Name == name && i.GetParameters().Length <= 1).OrderByDescending(i => i.GetParameters().Length).FirstOrDefault();
            return methods[(t, name)] = m;
        }

        /// <summary>Calls a method by name, as Unity calls a message or Invoke does; exceptions are reported, not thrown.</summary>
        public static object call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = find(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { report(e.InnerException); return null; }
        }
        internal static void send(MonoBehaviour mb, string name, object arg)
        {
            if (call(mb, name, arg) is IEnumerator routine && mb.alive) startCoroutine(mb, routine);
        }
        internal static void report(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
            errors.Add(text);
            Console.Error.WriteLine(text);
        }

        // ---------------------------------------------------------------- coroutines and invokes
        internal static Coroutine startCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            advance(c);
            return c;
        }
        internal static void stopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.Where(x => which(x)).ToArray()) { c.done = true; coroutines.Remove(c); }
        }
        static void advance(Coroutine c)
        {
            while (c.stack.Count > 0 && !c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { report(e); break; }
                if (!more) { c.stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitingFor = cur;
                c.yieldFrame = Time.frameCount;
                if (cur is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }
        static void runCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !c.owner.alive) { coroutines.Remove(c); continue; }
                object w = c.waitingFor;
                bool ready = w switch
                {
                    WaitForEndOfFrame _ => endOfFrame,
                    _ when endOfFrame => false,
                    WaitForSeconds _ => Time.time >= c.waitUntil,
                    AsyncOperation op => op.isDone,
                    Coroutine other => other.done,
                    _ => Time.frameCount > c.yieldFrame
                };
                if (ready) advance(c);
            }
        }

        internal static void invoke(MonoBehaviour mb, string method, float time) => invokes.Add((mb, method, Time.time + time));
        static void runInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.at > Time.time || !invokes.Remove(i) || !i.mb.alive) continue;
                call(i.mb, i.method, null);
            }
        }
    }
}
