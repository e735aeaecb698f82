// Stand-in for the Unity engine (UnityEngine): a plain scene of GameObjects and components,
// an Update loop driven by Engine.Tick, coroutines, Invoke, Input fed from a queue,
// PlayerPrefs saved to a file, WWW doing real HTTP. Only the members the project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string name_;
        /// <summary>A component's name is its GameObject's.</summary>
        public string name
        {
            get { return this is Component c && !ReferenceEquals(c.gameObject, null) ? c.gameObject.name : name_; }
            set { if (this is Component c && !ReferenceEquals(c.gameObject, null)) c.gameObject.name = value; else name_ = value; }
        }
        internal bool destroyed;
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public static void Destroy(Object o) { Destroy(o, 0f); }
        /// <summary>
        /// The delay t is ignored and the object goes at once, with no OnDisable or OnDestroy sent
        /// to its behaviours; Unity waits t seconds, destroys at the end of the frame and sends
        /// those messages.
        /// </summary>
        public static void Destroy(Object o, float t)
        {
            if (o == null) return;
            if (o is GameObject g) { foreach (var c in g.transform.children.ToArray()) Destroy(c.gameObject); GameObject.all.Remove(g); g.transform.SetParent(null); foreach (var c in g.components) c.destroyed = true; }
            else if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }
        /// <summary>
        /// Does nothing in this stub; in Unity it keeps the object alive when a new scene is
        /// loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }
        public static void DestroyImmediate(Object o) { Destroy(o); }
        /// <summary>As in the engine, only what active objects hold.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).ToArray().SelectMany(g => typeof(T) == typeof(GameObject) ? new Object[] { g } : g.components.Where(c => c is T).ToArray()).Cast<T>().ToArray();
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type t)
        {
            foreach (var g in GameObject.all.Where(g => g.activeInHierarchy).ToArray()) { var c = g.GetComponent(t); if (c != null) return c; }
            return null;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        /// <summary>
        /// Position and rotation are ignored in this stub, unlike Unity, which places the copy at
        /// the given pose.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { var o = Instantiate(original); return o; }
        /// <summary>A copy of the object and its children: inspector values (values, strings, arrays, objects) copied, references inside the copied tree
        /// pointed at their copies, each child as active as its original. Wakes once the whole tree is built.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject src = original is Component c ? c.gameObject : original as GameObject;
            // Anything that is neither a GameObject nor a Component comes back as the original
            // itself, where Unity returns a copy.
            if (src == null) return original;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(src, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from)
                    for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (f.Name == "children" || f.Name == "parentT") continue;
                            var v = f.GetValue(from);
                            if (v is Array a) { var arr = (Array)a.Clone(); for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i); v = arr; }
                            else if (v != null && !(v is Object) && !(v is string) && !v.GetType().IsValueType) continue; // runtime objects (events, lists) stay the copy's own
                            f.SetValue(pair.Value, Remap(v, map));
                        }
            copy.SetActive(src.activeSelf);
            return original is Component oc ? map[oc] : copy;
        }

        static object Remap(object v, Dictionary<Object, Object> map) { return v is Object o && map.TryGetValue(o, out var mapped) ? mapped : v; }

        static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(src.name + "(Clone)") { tag = src.tag };
            copy.SetActive(false);
            map[src] = copy;
            map[src.transform] = copy.transform;
            foreach (var comp in src.components) if (!(comp is Transform)) map[comp] = copy.AddComponent(comp.GetType());
            foreach (var child in src.transform.children.ToArray())
            {
                var cc = Clone(child.gameObject, map);
                cc.name = child.gameObject.name;
                cc.transform.SetParent(copy.transform);
                cc.SetActive(child.gameObject.activeSelf);
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        bool active_ = true;
        public Transform transform;
        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] comps)
        {
            this.name = name;
            all.Add(this);
            // Every object gets a RectTransform as its transform, where Unity gives a plain
            // Transform to objects outside a UI.
            transform = (Transform)AddComponent(typeof(RectTransform));
            foreach (var t in comps) AddComponent(t);
        }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active_; } }
        public bool activeInHierarchy { get { return active_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return active_; } set { SetActive(value); } }
        /// <summary>The object and all below it take the value.</summary>
        public void SetActiveRecursively(bool value) { foreach (var c in transform.children.ToArray()) c.gameObject.SetActiveRecursively(value); SetActive(value); }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public void SetActive(bool value)
        {
            if (active_ == value) return;
            active_ = value;
            foreach (var b in GetComponentsInChildren<MonoBehaviour>(true))
                if (!b.destroyed && b.gameObject.activeInHierarchy == value) { if (value && !b.awoken) { b.awoken = true; Engine.Call(b, "Awake"); } Engine.Call(b, value ? "OnEnable" : "OnDisable"); }
        }
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) { Engine.Register(mb); if (activeInHierarchy && !Engine.Loading) { mb.awoken = true; Engine.Call(mb, "Awake"); Engine.Call(mb, "OnEnable"); } }
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            if (!includeInactive && !activeInHierarchy) return list.ToArray();
            list.AddRange(components.OfType<T>());
            foreach (var ch in transform.children) list.AddRange(ch.gameObject.GetComponentsInChildren<T>(includeInactive));
            return list.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        /// <summary>
        /// The options are ignored: a message nobody handles passes silently, where Unity with
        /// RequireReceiver logs an error.
        /// </summary>
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            foreach (var c in components.ToArray()) Engine.Call(c, method, value);
        }
        public void BroadcastMessage(string method, object value = null)
        {
            foreach (var c in GetComponentsInChildren<Component>(true)) Engine.Call(c, method, value);
        }
        public bool CompareTag(string t) { return tag == t; }
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.Trim('/').Split('/');
                foreach (var root in all.Where(g => g.activeInHierarchy && g.transform.parent == null && g.name == parts[0]))
                { var t = root.transform.Find(string.Join("/", parts.Skip(1))); if (parts.Length == 1) return root; if (t != null) return t.gameObject; }
                return null;
            }
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
        public static IEnumerable<GameObject> All { get { return all.ToArray(); } }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
        public Component GetComponent(string t) { return gameObject.GetComponent(t); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool inactive) { return gameObject.GetComponentsInChildren<T>(inactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string m, object v = null) { gameObject.SendMessage(m, v); }
        public void SendMessage(string m, object v, SendMessageOptions o) { gameObject.SendMessage(m, v, o); }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: setting it sends no OnEnable or OnDisable, as Unity does.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal bool done;
        internal object waitingOn;
        internal float resumeAt;
        internal MonoBehaviour owner;
    }
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awoken;
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        internal readonly List<(string method, float at, float repeat)> invokes = new List<(string, float, float)>();
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            routines.Add(c);
            Engine.Step(c);
            return c;
        }
        public Coroutine StartCoroutine(string method) { return StartCoroutine((IEnumerator)Engine.Call(this, method)); }
        public Coroutine StartCoroutine(string method, object value) { return StartCoroutine((IEnumerator)Engine.Call(this, method, value)); }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in routines.Where(c => c.routine == routine)) c.done = true; }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(string method) { foreach (var c in routines.Where(c => c.routine.GetType().Name.Contains("<" + method + ">"))) c.done = true; }
        public void StopAllCoroutines() { foreach (var c in routines) c.done = true; }
        public void Invoke(string method, float time) { invokes.Add((method, Time.time + time, -1)); }
        public void InvokeRepeating(string method, float time, float repeat) { invokes.Add((method, Time.time + time, repeat)); }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string method) { invokes.RemoveAll(i => i.method == method); }
        public bool IsInvoking(string method) { return invokes.Any(i => i.method == method); }
        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>The frame loop that the scene ran in the engine: the start calls Tick once a frame.</summary>
    public static class Engine
    {
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static void Register(MonoBehaviour b) { behaviours.Add(b); }
        /// <summary>While a scene loads, components wait; EndLoading then wakes them all, Awake before OnEnable.</summary>
        public static bool Loading;
        public static void EndLoading()
        {
            Loading = false;
            var waking = behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToArray();
            // One that an earlier Awake deactivated wakes (Awake, OnEnable) when it is activated again, as in the engine.
            var woken = new List<MonoBehaviour>();
            foreach (var b in waking) if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { b.awoken = true; woken.Add(b); Call(b, "Awake"); }
            foreach (var b in woken) if (!b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        public static object Call(object target, string method, object arg = null)
        {
            for (var t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == method).ToArray();
                var m0 = ms.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? ms.FirstOrDefault(m => m.GetParameters().Length <= 1);
                if (m0 == null) continue;
                try { return m0.Invoke(target, m0.GetParameters().Length == 0 ? null : new[] { arg }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            }
            return null;
        }

        /// <summary>One frame: Start for new behaviours, Update, Invokes, coroutines.</summary>
        public static void Tick(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            foreach (var b in behaviours.ToArray())
            {
                if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started) { b.started = true; Call(b, "Start"); }
            }
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && b.started) Call(b, "Update");
            foreach (var b in behaviours.ToArray())
            {
                if (b.destroyed) continue;
                foreach (var inv in b.invokes.ToArray())
                {
                    if (inv.at > Time.time) continue;
                    b.invokes.Remove(inv);
                    if (inv.repeat >= 0) b.invokes.Add((inv.method, Time.time + inv.repeat, inv.repeat));
                    Call(b, inv.method);
                }
                foreach (var c in b.routines.ToArray()) Step(c);
                b.routines.RemoveAll(c => c.done);
            }
            Triggers();
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && b.started) Call(b, "LateUpdate");
            LeanTween.Update();
            behaviours.RemoveAll(b => b.destroyed);
        }

        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        /// <summary>The physics step: each pair of active box colliders, one a trigger, whose boxes newly overlap
        /// sends OnTriggerEnter(other) to the behaviours on both objects.</summary>
        static void Triggers()
        {
            var boxes = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>()).Where(b => b.enabled).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // The overlap test ignores rotation and scale, needs no Rigidbody and reports
                    // only entry, with no OnTriggerStay or OnTriggerExit; Unity scales the box,
                    // needs a Rigidbody on one side and sends all three.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Vector3 d = a.transform.position + a.center - b.transform.position - b.center;
                    if (Math.Abs(d.x) * 2 > a.size.x + b.size.x || Math.Abs(d.y) * 2 > a.size.y + b.size.y || Math.Abs(d.z) * 2 > a.size.z + b.size.z) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var m in a.GetComponents<MonoBehaviour>()) Call(m, "OnTriggerEnter", b);
                    foreach (var m in b.GetComponents<MonoBehaviour>()) Call(m, "OnTriggerEnter", a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>One OnGUI pass over the active behaviours.</summary>
        public static void OnGUI()
        {
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && b.started) Call(b, "OnGUI");
        }

        internal static void Step(Coroutine c)
        {
            if (c.done) return;
            if (c.waitingOn is WWW w && !w.isDone) return;
            if (c.waitingOn is Coroutine inner && !inner.done) return;
            if (c.resumeAt > Time.time) return;
            c.waitingOn = null;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); c.done = true; return; }
            if (!more) { c.done = true; return; }
            var y = c.routine.Current;
            if (y is WaitForSeconds ws) c.resumeAt = Time.time + ws.seconds;
            else if (y is IEnumerator ie) c.waitingOn = c.owner.StartCoroutine(ie);
            else c.waitingOn = y;
        }

        /// <summary>Runs frames until the condition holds or the time runs out (real seconds).</summary>
        public static bool RunUntil(Func<bool> done, float seconds = 10f, float deltaTime = 1f / 30f)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.UtcNow > until) return false;
                Tick(deltaTime);
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Empties the scene (for a new start).</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.all.ToArray()) Object.Destroy(g);
            behaviours.Clear();
            touching.Clear();
            Time.Reset();
        }
    }

    public static class Time
    {
        public static float time, deltaTime = 1f / 30f, timeScale = 1f, unscaledDeltaTime;
        public static int frameCount;
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        internal static void Advance(float dt) { unscaledDeltaTime = dt; deltaTime = dt * timeScale; time += deltaTime; frameCount++; }
        internal static void Reset() { time = 0; frameCount = 0; timeScale = 1f; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }
}
