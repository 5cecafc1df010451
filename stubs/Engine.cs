// Stand-in for the game engine's player loop, for the host (example/ and tests/): it builds scenes,
// steps frames of 1/60 s and sends the scripts their messages in the engine's order. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<GameObject> awakeQueue = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static float fixedClock;
        internal static string sceneToLoad;
        internal static string activeScene = "";

        /// <summary>Scene builders by name; LoadScene runs the one it finds.</summary>
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        /// <summary>Every scene loaded, in order.</summary>
        public static readonly List<string> Loads = new List<string>();
        public static int FrameCount { get; private set; }
        /// <summary>Every object in the scene, active or not.</summary>
        public static GameObject[] Objects => objects.ToArray();

        /// <summary>Empties the world: objects, timers, clock, input, prefs and the activity's calls.</summary>
        public static void Reset()
        {
            // Objects kept by the game's statics (the tween runner, music instances) count as destroyed.
            foreach (GameObject go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); awakeQueue.Clear();
            Loads.Clear(); Builders.Clear();
            sceneToLoad = null; activeScene = ""; building = 0; fixedClock = 0; FrameCount = 0;
            Time.Reset();
            Input.SetPointer(false, Vector3.zero);
            Input.Step();
            PlayerPrefs.DeleteAll();
            AndroidJavaObject.Calls.Clear();
            Physics.contacts.Clear();
            Random.InitState(1);
        }

        /// <summary>Runs a scene's construction as the engine loads it: Awake and OnEnable after all is set.</summary>
        public static void Build(string sceneName, Action build)
        {
            activeScene = sceneName;
            Batch(build);
        }

        /// <summary>Takes an object out of the scene as an asset that is only copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            foreach (Transform t in go.transform.Descendants()) objects.Remove(t.gameObject);
            return go;
        }

        internal static void Batch(Action action)
        {
            building++;
            try { action(); }
            finally { building--; }
            if (building > 0) return;
            List<GameObject> queue = new List<GameObject>(awakeQueue);
            awakeQueue.Clear();
            foreach (GameObject go in queue) Activate(go);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Run(float seconds) => Step((int)Math.Round(seconds * 60));

        static void Frame()
        {
            FrameCount++;
            Input.Step();
            RunStarts();
            fixedClock += Time.frameStep * Time.timeScale;
            while (fixedClock >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedClock -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                Physics.Step();
                Time.inFixedStep = false;
            }
            Time.Advance();
            RunStarts();
            Broadcast("Update");
            AI.NavMeshAgent.StepAll();
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.frame == FrameCount) continue;
                if ((co.realtime ? Time.unscaledTime : Time.time) + 1e-5f < co.until) continue;
                if (!Advance(co)) coroutines.Remove(co);
            }
            foreach (Pending p in invokes.ToArray())
            {
                if (Time.time + 1e-5f < p.at) continue;
                invokes.Remove(p);
                if (!p.owner.destroyed && p.owner.gameObject.activeInHierarchy) Send(p.owner, p.method);
            }
            Broadcast("LateUpdate");
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            if (sceneToLoad != null) LoadNow();
        }

        static void LoadNow()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            }
            activeScene = name;
            Loads.Add(name);
            Console.WriteLine("[scene] LoadScene " + name);
            if (Builders.TryGetValue(name, out Action build)) Batch(build);
        }

        static void DestroyNow(Object o)
        {
            // No OnDisable or OnDestroy is sent to scripts destroyed here, while Unity calls
            // OnDisable on the enabled ones and then OnDestroy.
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (Transform t in go.transform.Descendants())
                {
                    objects.Remove(t.gameObject);
                    t.gameObject.destroyed = true;
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                }
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour m) coroutines.RemoveAll(co => co.owner == m);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        internal static bool Advance(Coroutine co)
        {
            if (!co.routine.MoveNext()) return false;
            co.frame = FrameCount;
            co.realtime = false;
            co.until = 0;
            // Any other yielded value, such as a nested coroutine, WaitForFixedUpdate or
            // WaitForEndOfFrame, resumes on the next frame here; Unity waits for a nested
            // coroutine to finish and resumes the other two at their own points in the frame.
            if (co.routine.Current is WaitForSeconds w) co.until = Time.time + w.seconds;
            else if (co.routine.Current is WaitForSecondsRealtime r) { co.realtime = true; co.until = Time.unscaledTime + r.seconds; }
            return true;
        }

        internal static void Activate(GameObject root)
        {
            if (root.transform.root.gameObject.isPrefab) return;
            if (building > 0) { awakeQueue.Add(root); return; }
            foreach (Transform t in root.transform.Descendants())
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (!(c is MonoBehaviour m) || m.destroyed) continue;
                    if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
                    if (m.enabled && !m.live && t.gameObject.activeInHierarchy) { m.live = true; Send(m, "OnEnable"); }
                }
            }
        }

        /// <summary>
        /// Deactivation sends no OnDisable here, unlike Unity, though in both the scripts'
        /// coroutines stop.
        /// </summary>
        internal static void Deactivate(GameObject root)
        {
            foreach (Transform t in root.transform.Descendants())
            {
                foreach (Component c in t.gameObject.components)
                {
                    if (!(c is MonoBehaviour m)) continue;
                    coroutines.RemoveAll(co => co.owner == m);
                    m.live = false;
                }
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour m in LiveBehaviours())
            {
                if (m.started || !m.awoken) continue;
                m.started = true;
                Send(m, "Start");
            }
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour m && m.enabled) list.Add(m);
                }
            }
            return list;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour m in LiveBehaviours())
            {
                if (m.started && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy) Send(m, message);
            }
        }

        internal static void Send(MonoBehaviour target, string message, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), message, arg == null ? 0 : 1);
            if (m == null) return;
            // An exception from a script ends the whole frame here, while Unity logs it and goes
            // on with the other scripts and the rest of the frame.
            try { m.Invoke(target, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        // Instantiate: copies the hierarchy, its components and their fields; references into the
        // original hierarchy are pointed into the copy.
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Batch(() =>
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                if (parent != null)
                {
                    copy.transform.parentValue = parent;
                    parent.children.Add(copy.transform);
                }
                else
                {
                    copy.transform.localPosition = source.transform.position;
                    copy.transform.localRotation = source.transform.rotation;
                }
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                }
                if (copy.activeInHierarchy) Activate(copy);
            });
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelfValue };
            map[source] = copy;
            Transform st = source.transform, ct = copy.transform;
            ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
            map[st] = ct;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component made = copy.Add(c.GetType());
                if (c is Behaviour b) ((Behaviour)made).enabled = b.enabled;
                map[c] = made;
            }
            foreach (Transform child in st.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentValue = ct;
                ct.children.Add(childCopy.transform);
            }
            return copy;
        }

        // Public fields only, as the engine copies what the inspector shows.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Only public fields are copied here; Unity's Instantiate also copies private fields
            // marked SerializeField and leaves public fields of types it cannot serialize at their
            // defaults.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other values pass over unchanged, so an int array or a plain class object is shared
            // by the original and the copy, while Unity's Instantiate gives the copy its own.
            return value;
        }
    }
}
