// Stand-in for the Unity 3.x/4.x engine (UnityEngine): the object model, transforms, frames,
// coroutines, messages, input, time and plain component state that the game's scripts call.
// No rendering and no physics simulation: colliders are boxes (Collider.bounds) that rays, the
// ground under a CharacterController and trigger overlaps are found from. Engine, Input.Set... and
// Collider.bounds are additions for the host (the example program and the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: runs frames and holds the scene.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        internal static string levelToLoad;
        internal static bool inFrame;

        /// <summary>Called after a level load with the level's name; the host builds its objects.</summary>
        public static Action<string> SceneLoaded;

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        public static void Reset()
        {
            foreach (var o in objects.ToList()) o.destroyed = true;
            objects.Clear(); pendingStart.Clear(); coroutines.Clear(); destroyQueue.Clear();
            levelToLoad = null; SceneLoaded = null;
            Time.Reset(); Input.Reset(); GUI.Reset(); Physics.Reset();
            Screen.lockCursor = false;
            Application.loadedLevelName = ""; Application.quitRequested = false;
            RenderSettings.Reset(); Random.Reset();
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.gameObject.active; }

        /// <summary>Runs one frame of deltaTime seconds (scaled by Time.timeScale).</summary>
        public static void Step(float deltaTime)
        {
            inFrame = true;
            Time.Advance(deltaTime);
            Input.BeginFrame();
            GUI.Reset();
            RunStarts();
            // FixedUpdate runs exactly once per Step here, whatever deltaTime and
            // Time.fixedDeltaTime are; Unity runs it zero or more times per frame to keep pace
            // with the fixed timestep, e.g. twice for a 0.04 s frame at the default 0.02.
            foreach (var b in Behaviours()) if (b.started && b.enabled && Live(b)) b.Call("FixedUpdate");
            ResumeCoroutines(c => c.wait is WaitForFixedUpdate);
            Physics.SendTriggers();
            foreach (var b in Behaviours()) if (b.started && b.enabled && Live(b)) b.Call("Update");
            ResumeCoroutines(c => c.wait == null || c.wait is WaitForSeconds || c.wait is Coroutine || c.wait is IEnumerator);
            foreach (var b in Behaviours()) if (b.started && b.enabled && Live(b)) b.Call("LateUpdate");
            foreach (var b in Behaviours()) if (b.started && b.enabled && Live(b)) b.Call("OnGUI");
            ResumeCoroutines(c => c.wait is WaitForEndOfFrame);
            EndOfFrame();
            inFrame = false;
        }

        static List<Behaviour> Behaviours()
        {
            var list = new List<Behaviour>();
            foreach (var o in objects.ToList())
                if (!o.destroyed) foreach (var c in o.components) if (c is Behaviour b) list.Add(b);
            return list;
        }

        internal static void RunStarts()
        {
            var ready = pendingStart.Where(b => !b.destroyed && b.gameObject.active).ToList();
            foreach (var b in ready) if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
            foreach (var b in ready)
            {
                if (b.destroyed || !b.enabled || !b.gameObject.active) continue;
                pendingStart.Remove(b);
                b.started = true;
                b.Call("Start");
            }
        }

        static void ResumeCoroutines(Func<Coroutine, bool> due)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed || !c.owner.gameObject.active) { c.done = true; coroutines.Remove(c); continue; }
                if (!due(c)) continue;
                if (c.wait is WaitForSeconds w && Time.time < w.until) continue;
                if (c.wait is Coroutine inner && !inner.done) continue;
                if (c.resumedFrame == Time.frameCount && !(c.wait is WaitForEndOfFrame)) continue;
                c.MoveNext();
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void EndOfFrame()
        {
            foreach (var d in destroyQueue.ToList())
                if (d.Key <= Time.time) { destroyQueue.Remove(d); Object.DestroyImmediate(d.Value); }
            if (levelToLoad != null)
            {
                string level = levelToLoad;
                levelToLoad = null;
                foreach (var o in objects.ToList())
                    if (!o.destroyed && o.transform.parent == null && !o.keep) Object.DestroyImmediate(o);
                Application.loadedLevelName = level;
                RenderSettings.Reset();
                if (SceneLoaded != null) SceneLoaded(level);
            }
        }
    }

    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get { return objName; } set { objName = value; } }

        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            Engine.destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
        }
        public static void DestroyImmediate(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyImmediate(child.gameObject);
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                Engine.objects.Remove(go);
            }
            else if (obj is Component comp)
            {
                // Destroying a Transform here destroys its whole GameObject; Unity refuses to
                // destroy a Transform component and only logs an error.
                if (comp is Transform) { DestroyImmediate(comp.gameObject); return; }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject go) go.keep = true;
            else if (target is Component c) c.gameObject.keep = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, rotation); }
        static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>();
            GameObject clone = source.CloneTree(null, map);
            foreach (var pair in map.ToList())
                if (pair.Value is Component comp) comp.RemapFields(map);
            clone.name = source.name + "(Clone)";
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            if (original is Component) return (Object)map[original];
            return clone;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var o in Engine.Objects) if (o.active) foreach (var c in o.components) if (type.IsInstanceOfType(c)) list.Add(c);
            var typed = (Object[])System.Array.CreateInstance(type, list.Count);
            list.CopyTo(typed);
            return typed;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool activeSelf = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponentInternal(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>Unity 3.x semantics: an object's own flag; deactivating does not reach the children.</summary>
        public bool active
        {
            get { return activeSelf && !destroyed; }
            set { activeSelf = value; }
        }
        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children.ToList()) child.gameObject.SetActiveRecursively(state);
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (var o in Engine.objects.ToList())
            {
                if (o.destroyed || !o.active || o.name != parts[parts.Length - 1]) continue;
                Transform t = o.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.name != parts[i]) { ok = false; break; }
                }
                if (ok && rooted && t.parent != null) ok = false;
                if (ok) return o;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no active object carries gives null here, defined or not; Unity throws a
            // UnityException for a tag that is not defined in the tag manager.
            return Engine.objects.FirstOrDefault(o => !o.destroyed && o.active && o.tag == tag);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => !o.destroyed && o.active && o.tag == tag).ToArray();
        }

        internal Component AddComponentInternal(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            // The new Behaviour only joins pendingStart, so its Awake and Start wait for the next
            // Engine.Step; Unity calls Awake, and OnEnable, inside AddComponent when the object is
            // active.
            if (c is Behaviour b) Engine.pendingStart.Add(b);
            return c;
        }
        public Component AddComponent(Type type) { return AddComponentInternal(type); }
        public T AddComponent<T>() where T : Component { return (T)AddComponentInternal(typeof(T)); }

        internal static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            Type t;
            if (typeCache.TryGetValue(name, out t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                t = types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                if (t != null) break;
            }
            if (t != null) typeCache[name] = t;
            return t;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type)
                ?? components.FirstOrDefault(c => !c.destroyed && InheritsName(c.GetType(), type));
        }
        static bool InheritsName(Type t, string name)
        {
            for (; t != null; t = t.BaseType) if (t.Name == name) return true;
            return false;
        }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
        public Component GetComponentInChildren(Type type)
        {
            if (!active) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in transform.children)
            {
                c = child.gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }
        /// <summary>
        /// Components of inactive children are included here as well; Unity's one-argument
        /// GetComponentsInChildren leaves out inactive objects.
        /// </summary>
        public Component[] GetComponentsInChildren(Type type)
        {
            var list = new List<Component>(GetComponents(type));
            foreach (Transform child in transform.children) list.AddRange(child.gameObject.GetComponentsInChildren(type));
            return list.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in components.ToList())
                if (!c.destroyed && c is MonoBehaviour mb && mb.Receive(methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
        {
            var clone = new GameObject(name);
            clone.tag = tag; clone.layer = layer; clone.activeSelf = activeSelf;
            map[this] = clone;
            var t = clone.transform;
            t.localPosition = transform.localPosition; t.localRotation = transform.localRotation; t.localScale = transform.localScale;
            map[transform] = t;
            if (parent != null) { t.parent_ = parent; parent.children.Add(t); }
            foreach (var c in components.Skip(1))
            {
                var copy = c.CloneFor(clone);
                map[c] = copy;
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.CloneTree(t, map);
            return clone;
        }

        // Shortcuts of the Unity 3.x API.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        /// <summary>GetComponentsInChildren(type) above already takes in inactive children.</summary>
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return GetComponentsInChildren(type); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
        public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }

        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Animation animation { get { return gameObject.animation; } }
        public Light light { get { return gameObject.light; } }
        public Collider collider { get { return gameObject.collider; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
        public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
        public GUITexture guiTexture { get { return gameObject.guiTexture; } }

        internal virtual Component CloneFor(GameObject owner)
        {
            // MemberwiseClone copies every field, private and [NonSerialized] ones too, and shares
            // reference-type values such as lists with the original; Unity's Instantiate copies
            // only serialized fields and gives the rest their initial values.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.CopyState();
            owner.components.Add(copy);
            // A cloned Behaviour is queued for Awake and Start at the next Engine.Step; Unity runs
            // Awake on the clone's active components before Instantiate returns.
            if (copy is Behaviour b) { b.awoken = false; b.started = false; Engine.pendingStart.Add(b); }
            return copy;
        }
        /// <summary>Gives a clone its own copies of mutable state objects.</summary>
        internal virtual void CopyState() { }

        /// <summary>After Instantiate: references into the original hierarchy point at the clones.</summary>
        internal void RemapFields(Dictionary<object, object> map)
        {
            for (Type t = GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields typed as an Object subclass or as object are remapped, so arrays
                    // and lists of references still point into the original hierarchy; Unity's
                    // Instantiate also remaps references held in serialized arrays and lists.
                    if (!typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(object)) continue;
                    object v = f.GetValue(this);
                    object to;
                    if (v != null && map.TryGetValue(v, out to)) f.SetValue(this, to);
                }
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return gameObject.GetComponentsInChildren(type, includeInactive); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                // OnEnable or OnDisable is called here on every change of the flag, even before
                // Awake or on an inactive object, and not when the object's active flag changes;
                // Unity also calls OnEnable after Awake for an enabled behaviour, OnDisable on
                // deactivation, and neither while the object is inactive.
                if (this is MonoBehaviour) Call(value ? "OnEnable" : "OnDisable");
            }
        }

        internal readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        internal MethodInfo[] Methods(string name)
        {
            MethodInfo[] ms;
            if (!methodCache.TryGetValue(name, out ms))
            {
                var list = new List<MethodInfo>();
                for (Type t = GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
                // An override and the method it overrides are one method.
                ms = list.GroupBy(m => m.GetBaseDefinition()).Select(g => g.First()).ToArray();
                methodCache[name] = ms;
            }
            return ms;
        }
        internal void Call(string name)
        {
            foreach (var m in Methods(name))
                if (m.GetParameters().Length == 0) { Invoke(m, new object[0]); return; }
        }
        internal void Invoke(MethodInfo m, object[] args)
        {
            object r;
            try { r = m.Invoke(this, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (r is IEnumerator en && this is MonoBehaviour mb) mb.StartCoroutine(en);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Receive(string methodName, object value)
        {
            foreach (var m in Methods(methodName))
            {
                var ps = m.GetParameters();
                if (ps.Length == 0) { Invoke(m, new object[0]); return true; }
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value) || ps[0].ParameterType.IsAssignableFrom(value.GetType())))
                { Invoke(m, new[] { value }); return true; }
                if (ps.Length == 1 && value != null && value is IConvertible && ps[0].ParameterType.IsPrimitive)
                { Invoke(m, new[] { Convert.ChangeType(value, ps[0].ParameterType) }); return true; }
            }
            return false;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine is started and run to its first yield even on an inactive object here,
            // then dropped at the next resume; Unity refuses to start a coroutine on an inactive
            // object and logs an error.
            var c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.MoveNext();
            return c;
        }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal bool done;
        internal int resumedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal void MoveNext()
        {
            resumedFrame = Time.frameCount;
            wait = null;
            while (stack.Count > 0)
            {
                if (done) return;
                var top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
                wait = y is YieldInstruction ? y : null; // any other value (e.g. a Type) waits one frame, as null does
                return;
            }
            done = true;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parent_; }
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                if (parent_ != null) parent_.children.Remove(this);
                parent_ = value;
                if (value != null) value.children.Add(this);
                position = p; rotation = r;
            }
        }
        public Transform root { get { Transform t = this; while (t.parent_ != null) t = t.parent_; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        /// <summary>Finds a descendant by name or "a/b" path, active or not.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
            set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
            set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space space) { position += space == Space.Self ? rotation * t : t; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(Vector3 euler, Space space)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (space == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 up)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, up);
        }

        internal override Component CloneFor(GameObject owner) { throw new InvalidOperationException(); }
    }

    public enum Space { World, Self }

    public static class Debug
    {
        /// <summary>
        /// With quiet set, as it is by default, Log and LogError print nothing, and LogError is no
        /// different from Log; Unity sends both to its console and log, errors marked as such.
        /// </summary>
        public static bool quiet = true;
        public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
        public static void LogError(object message) { Log(message); }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }
        internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; frameCount = 0; fixedDeltaTime = 0.02f; }
    }

    public static class Input
    {
        static readonly HashSet<string> keys = new HashSet<string>(), keysDown = new HashSet<string>();
        static readonly HashSet<string> newDown = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        static string Key(string k) { return k.ToLowerInvariant(); }
        static string Button(string b) { return "button:" + b; }
        static void Set(string k, bool down)
        {
            if (down && keys.Add(k)) newDown.Add(k);
            if (!down) keys.Remove(k);
        }
        /// <summary>Host: presses or releases a key; GetKeyDown sees it in the next frame only.</summary>
        public static void SetKey(string key, bool down) { Set(Key(key), down); }
        public static void SetButton(string button, bool down) { Set(Button(button), down); }
        public static void SetAxis(string axis, float value) { axes[axis] = value; }

        internal static void BeginFrame()
        {
            keysDown.Clear();
            keysDown.UnionWith(newDown);
            newDown.Clear();
        }
        internal static void Reset() { keys.Clear(); keysDown.Clear(); newDown.Clear(); axes.Clear(); }

        public static bool GetKey(string key) { return keys.Contains(Key(key)); }
        public static bool GetKeyDown(string key) { return keysDown.Contains(Key(key)); }
        public static bool GetButton(string button) { return keys.Contains(Button(button)); }
        public static bool GetButtonDown(string button) { return keysDown.Contains(Button(button)); }
        /// <summary>
        /// An axis the host never set reads 0 here, and an unknown button reads false; Unity throws
        /// an ArgumentException for an axis or button not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axis) { float v; return axes.TryGetValue(axis, out v) ? v : 0f; }
        /// <summary>
        /// Raw and smoothed reads give the same value here; Unity's GetAxis eases keyboard input
        /// towards its target, while GetAxisRaw does not.
        /// </summary>
        public static float GetAxisRaw(string axis) { return GetAxis(axis); }
        /// <summary>
        /// Held keys and axes stay cleared until the host sets them again; Unity resets input for
        /// one frame only, after which keys still held read as pressed.
        /// </summary>
        public static void ResetInputAxes() { axes.Clear(); keys.Clear(); keysDown.Clear(); newDown.Clear(); }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static bool quitRequested;
        /// <summary>At the end of the frame: unload the scene, then let the host build the new one.</summary>
        public static void LoadLevel(string name) { Engine.levelToLoad = name; }
        /// <summary>
        /// The index becomes a name, so LoadLevel(2) hands "2" to SceneLoaded and sets
        /// loadedLevelName to "2"; Unity loads the scene at that position in the build settings and
        /// reports that scene's own name.
        /// </summary>
        public static void LoadLevel(int index) { Engine.levelToLoad = index.ToString(); }
        public static void Quit() { quitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 and writable here; Unity's Screen.width and height are read-only
        /// and give the current window or screen size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static bool lockCursor;
    }
}

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector4
    {
        /// <summary>
        /// Only y exists here; Unity's Vector4 also has x, z and w, with constructors and
        /// operators.
        /// </summary>
        public float y;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float this[int i]
        {
            get { return i == 0 ? x : i == 1 ? y : z; }
            set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
        }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public static float Angle(Vector3 a, Vector3 b)
        {
            float d = a.magnitude * b.magnitude;
            return d < 1e-10f ? 0 : (float)Math.Acos(Mathf.Clamp(Dot(a, b) / d, -1, 1)) * Mathf.Rad2Deg;
        }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
        }
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            float mc = current.magnitude, mt = target.magnitude;
            if (mc < 1e-6f || mt < 1e-6f) return MoveTowards(current, target, maxMagnitudeDelta);
            float angle = Angle(current, target) * Mathf.Deg2Rad;
            float mag = Mathf.MoveTowards(mc, mt, maxMagnitudeDelta);
            if (angle < 1e-6f) return target / mt * mag;
            float step = Math.Min(1f, maxRadiansDelta / angle);
            Vector3 axis = Cross(current, target);
            if (axis.sqrMagnitude < 1e-10f) axis = Cross(current, Math.Abs(current.normalized.y) < 0.99f ? up : right);
            Vector3 dir = Quaternion.AngleAxis(angle * step * Mathf.Rad2Deg, axis) * (current / mc);
            return dir.normalized * mag;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        /// <summary>
        /// Vectors count as equal here when their squared distance is below 1e-9, about 3.2e-5
        /// apart; Unity's threshold is a squared distance of 1e-10, that is 1e-5 apart.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-9f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
        public static bool operator ==(Quaternion a, Quaternion b) { return Math.Abs(Dot(a, b)) > 0.999999f; }
        public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
        public override bool Equals(object o) { return o is Quaternion q && this == q; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode(); }
        public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
        public static Quaternion Inverse(Quaternion q) { float n = Dot(q, q); return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n); }
        Quaternion Normalized() { float n = (float)Math.Sqrt(Dot(this, this)); return n < 1e-9f ? identity : new Quaternion(x / n, y / n, z / n, w / n); }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            float h = angle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(h);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
        }
        /// <summary>Unity order: rotate about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }
        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = Normalized();
                float sinx = 2f * (q.w * q.x - q.y * q.z);
                float ex = Math.Abs(sinx) >= 1f ? (float)Math.Sign(sinx) * 90f : (float)Math.Asin(sinx) * Mathf.Rad2Deg;
                float ey = (float)Math.Atan2(2f * (q.w * q.y + q.x * q.z), 1f - 2f * (q.x * q.x + q.y * q.y)) * Mathf.Rad2Deg;
                float ez = (float)Math.Atan2(2f * (q.w * q.z + q.x * q.y), 1f - 2f * (q.x * q.x + q.z * q.z)) * Mathf.Rad2Deg;
                return new Vector3(Mathf.Repeat(ex, 360f), Mathf.Repeat(ey, 360f), Mathf.Repeat(ez, 360f));
            }
            set { this = Euler(value); }
        }
        public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 f = forward.normalized;
            if (f.sqrMagnitude < 1e-10f) return identity;
            Vector3 r = Vector3.Cross(up, f);
            if (r.sqrMagnitude < 1e-10f) r = Vector3.Cross(Vector3.forward, f);
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            // Rotation matrix with columns r, u, f to quaternion.
            float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
            float tr = m00 + m11 + m22;
            Quaternion q;
            if (tr > 0) { float s = (float)Math.Sqrt(tr + 1f) * 2f; q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s); }
            else if (m00 > m11 && m00 > m22) { float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f; q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
            else if (m11 > m22) { float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f; q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s); }
            else { float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f; q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s); }
            return q.Normalized();
        }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float d = Dot(a, b);
            if (d < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); d = -d; }
            if (d > 0.9995f) return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).Normalized();
            float th = (float)Math.Acos(d), s = (float)Math.Sin(th);
            float wa = (float)Math.Sin((1 - t) * th) / s, wb = (float)Math.Sin(t * th) / s;
            return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
        }
        public static float Angle(Quaternion a, Quaternion b) { return (float)Math.Acos(Math.Min(Math.Abs(Dot(a, b)), 1f)) * 2f * Mathf.Rad2Deg; }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float InverseLerp(float a, float b, float v) { return a == b ? 0f : Clamp01((v - a) / (b - a)); }
        public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
        public static float DeltaAngle(float current, float target) { float d = Repeat(target - current, 360f); return d > 180f ? d - 360f : d; }
        public static float MoveTowards(float current, float target, float maxDelta) { return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta; }
        public static float SmoothStep(float from, float to, float t) { t = Clamp01(t); t = t * t * (3f - 2f * t); return from + (to - from) * t; }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1 and reseeded by Engine.Reset, so every run draws the same sequence; Unity
        /// seeds its generator differently on each start unless a seed is set.
        /// </summary>
        static System.Random rng = new System.Random(1);
        /// <summary>
        /// The result lies in [min, max) here because NextDouble never returns 1, so Range(0f, 10f)
        /// stays just under 10; Unity's float Range can return max as well.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        internal static void Reset() { rng = new System.Random(1); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
        public static bool operator ==(Color x, Color y) { return Math.Abs(x.r - y.r) + Math.Abs(x.g - y.g) + Math.Abs(x.b - y.b) + Math.Abs(x.a - y.a) < 1e-5f; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && this == c; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        /// <summary>Slab test: distance along the ray to the box, if the ray meets it.</summary>
        public bool IntersectRay(Ray ray, out float distance)
        {
            float tmin = 0f, tmax = float.MaxValue;
            Vector3 a = min, b = max;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Math.Abs(d) < 1e-8f) { if (o < a[i] || o > b[i]) { distance = 0; return false; } continue; }
                float t1 = (a[i] - o) / d, t2 = (b[i] - o) / d;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) { distance = 0; return false; }
            }
            distance = tmin;
            return tmin > 0; // a ray that starts inside the box does not hit it
        }
        public bool Intersects(Bounds b)
        {
            Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) { return origin + direction * d; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    /// <summary>Raycasts answer from the enabled colliders of active objects, by their bounds.</summary>
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        /// <summary>
        /// The mask -1 takes in every layer here, Ignore Raycast too; Unity's overloads without a
        /// mask use Physics.DefaultRaycastLayers, which leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(origin, direction, out hit, distance, -1); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            bool found = false;
            Ray ray = new Ray(origin, direction);
            foreach (var o in Engine.Objects)
            {
                if (!o.active || (layerMask & (1 << o.layer)) == 0) continue;
                foreach (var c in o.components)
                {
                    // Trigger colliders are never hit here; Unity's raycasts hit triggers by
                    // default.
                    if (!(c is Collider col) || !col.enabled || col.isTrigger) continue;
                    float d;
                    if (col.bounds.IntersectRay(ray, out d) && d <= distance && (!found || d < hit.distance))
                    {
                        found = true;
                        // The normal points back along the ray, not out of the face that was hit
                        // as Unity's RaycastHit.normal does; a ray meeting a floor at 45 degrees
                        // reports a normal tilted 45 degrees instead of straight up.
                        hit = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = col, normal = -ray.direction };
                    }
                }
            }
            return found;
        }
        internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); touching.Clear(); }

        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
        /// <summary>
        /// Each frame: a trigger and a collider of another hierarchy's object with a CharacterController or
        /// a Rigidbody that overlap get OnTriggerEnter when they start to, OnTriggerStay while they do and
        /// OnTriggerExit when they part, each object with the other's collider.
        /// </summary>
        internal static void SendTriggers()
        {
            var colliders = Engine.Objects.Where(o => o.active).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var bodies = colliders.Where(c => c.GetComponent<CharacterController>() != null || c.GetComponent<Rigidbody>() != null).ToList();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (var t in colliders.Where(c => c.isTrigger))
                foreach (var o in bodies)
                    if (o.transform.root != t.transform.root && !now.Contains(new KeyValuePair<Collider, Collider>(o, t)) && t.bounds.Intersects(o.bounds))
                        now.Add(new KeyValuePair<Collider, Collider>(t, o));
            foreach (var p in now) Touch(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching) if (!now.Contains(p)) Touch(p, "OnTriggerExit");
            touching = now;
        }
        static void Touch(KeyValuePair<Collider, Collider> p, string message)
        {
            if (p.Key) p.Key.gameObject.SendMessage(message, p.Value, SendMessageOptions.DontRequireReceiver);
            if (p.Value) p.Value.gameObject.SendMessage(message, p.Key, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = Color.gray;
        public static float fogDensity = 0.01f;
        public static Color ambientLight = Color.gray;
        public static Material skybox;
        internal static void Reset() { fog = false; fogColor = Color.gray; fogDensity = 0.01f; ambientLight = Color.gray; skybox = null; }
    }

    // Assets: plain named objects.
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public readonly int width, height;
        readonly Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        public void Apply() { }
    }
    public class AudioClip : Object { }
    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Material() { }
        /// <summary>
        /// Only color and name are copied, not mainTextureOffset or the values from SetFloat and
        /// SetTextureOffset; Unity's copy constructor copies every property and the shader.
        /// </summary>
        public Material(Material source) { color = source.color; name = source.name; }
        public void SetFloat(string prop, float v) { floats[prop] = v; }
        public void SetTextureOffset(string prop, Vector2 o) { if (prop == "_MainTex") mainTextureOffset = o; else offsets[prop] = o; }
    }
}

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
        internal override void CopyState() { if (mat != null) mat = new Material(mat); }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        Bounds? box;
        /// <summary>The host sets the bounds that Physics.Raycast tests; by default the transform's box.</summary>
        public Bounds bounds { get { return box ?? new Bounds(transform.position, transform.lossyScale); } set { box = value; } }
    }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one, center; }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { }

    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Below = 4 }

    /// <summary>
    /// Moves its transform (its position is the feet), unless it is disabled. A move that is not upward lands on the top of a
    /// collider found under the feet, if it reaches it: only then is it grounded, and its object gets
    /// OnControllerColliderHit.
    /// </summary>
    public class CharacterController : Collider
    {
        public float slopeLimit = 45f;
        float fallSpeed;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled) return CollisionFlags.None;
            RaycastHit ground = new RaycastHit();
            Vector3 feet = transform.position + new Vector3(motion.x, 0.1f, motion.z);
            enabled = false;
            isGrounded = motion.y <= 0f && Physics.Raycast(feet, Vector3.down, out ground, 0.11f - motion.y);
            enabled = true;
            transform.position = isGrounded ? ground.point : transform.position + motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            collisionFlags = isGrounded ? CollisionFlags.Below : CollisionFlags.None;
            if (isGrounded) gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = ground.collider, normal = ground.normal }, SendMessageOptions.DontRequireReceiver);
            return collisionFlags;
        }
        /// <summary>Moves at a speed per second along the ground; the speed's y is ignored and gravity pulls.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            fallSpeed = isGrounded ? 0f : fallSpeed + Physics.gravity.y * Time.deltaTime;
            Move(new Vector3(speed.x, fallSpeed, speed.z) * Time.deltaTime);
            return isGrounded;
        }
    }
    public class ControllerColliderHit
    {
        public Collider collider;
        public Vector3 normal;
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }

    public class Joint : Component { public Rigidbody connectedBody; }
    public class ConfigurableJoint : Joint { }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    /// <summary>Plain state: forces change the velocity, nothing moves it.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic;
        public float mass = 1f, drag;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        /// <summary>
        /// The velocity changes at once here and nothing integrates it; Unity stores the force and
        /// applies it at the next physics step. Force divides by mass and scales by
        /// Time.fixedDeltaTime, so AddForce(10, 0, 0) on mass 2 adds 10 / 2 * 0.02 = 0.1 to
        /// velocity.x.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
        public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += torque / mass * Time.fixedDeltaTime; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        public bool loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>The last clip started with PlayOneShot.</summary>
        public AudioClip lastOneShot { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop; Unity's isPlaying
        /// turns false once a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; time = 0; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
        /// <summary>
        /// Nothing is played and no object is made here; Unity creates a temporary object with an
        /// AudioSource at the position, plays the clip and destroys that object when it ends.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
        void Awake() { if (playOnAwake && clip != null) Play(); }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimationBlendMode { Blend }
    public enum PlayMode { StopSameLayer, StopAll }
    public class AnimationClip : Object { }
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        /// <summary>
        /// length is 1 second for every state unless assigned; in Unity it is read-only and comes
        /// from the clip.
        /// </summary>
        public float speed = 1f, time, weight, length = 1f;
        public bool enabled;
        public int layer;
        public WrapMode wrapMode;
        public AnimationBlendMode blendMode;
        public void AddMixingTransform(Transform mix) { }
    }
    /// <summary>Plays named clips: the playing state, weight and time of each; time advances with the frames.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        /// <summary>
        /// An unknown name creates a new state here, taking the component's wrapMode; Unity's
        /// indexer returns null for a name with no clip.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
                return s;
            }
        }
        public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
        public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.enabled; }
        /// <summary>The clip most recently started.</summary>
        public string current { get; private set; }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        /// <summary>
        /// Any name plays and true is always returned, since states are made on demand; Unity's
        /// Play returns false when there is no clip of that name.
        /// </summary>
        public bool Play(string name, PlayMode mode)
        {
            var s = this[name];
            foreach (var o in states.Values) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.weight = 0; }
            s.enabled = true; s.weight = 1; s.time = 0; current = name;
            return true;
        }
        /// <summary>
        /// The clip starts at full weight at once here; Unity's CrossFade fades it in and the
        /// others out, over 0.3 seconds by default.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0; } }
        void LateUpdate()
        {
            foreach (var s in states.Values)
            {
                if (!s.enabled) continue;
                s.time += Time.deltaTime * s.speed;
                if (s.time >= s.length && (s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default)) { s.enabled = false; s.time = 0; }
            }
        }
        internal override void CopyState()
        {
            states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Key, clip = p.Value.clip, speed = p.Value.speed, length = p.Value.length, layer = p.Value.layer, wrapMode = p.Value.wrapMode, blendMode = p.Value.blendMode });
        }
    }

    public enum LightShadows { None, Soft }
    public enum LightType { Directional, Point }
    public class Light : Behaviour
    {
        public float intensity = 1f, range = 10f;
        public Color color = Color.white;
        public LightShadows shadows;
        public LightType type = LightType.Point;
        public Flare flare;
    }

    public enum DepthTextureMode { None = 0, Depth = 1 }
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public DepthTextureMode depthTextureMode;
        public static Camera main { get { var o = GameObject.FindGameObjectWithTag("MainCamera"); return o != null ? o.camera : null; } }
    }
    public class Flare : Object { }

    /// <summary>Legacy particles: emit switches emission.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
    }

    public class GUIElement : Behaviour { }
    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }
    public class GUISkin : Object { }
    /// <summary>The GUI event OnGUI handles; the host runs OnGUI once a frame, for the repaint.</summary>
    public class Event { public static Event current = new Event(); public EventType type = EventType.Repaint; }
    public enum EventType { Repaint }
    /// <summary>Records what is drawn in the current frame's OnGUI calls.</summary>
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;
        /// <summary>Stand-in addition: the texts drawn this frame.</summary>
        public static readonly List<string> drawn = new List<string>();
        public static void Label(Rect position, string text) { drawn.Add(text); }
        internal static void Reset() { drawn.Clear(); skin = new GUISkin(); color = Color.white; }
    }
}
