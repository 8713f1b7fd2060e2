// Stand-in for the Unity engine (UnityEngine): the runtime that a Unity player runs. It keeps the
// live objects, sends the lifecycle messages by name through reflection (Awake, OnEnable, Start,
// FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), runs coroutines and Invoke, clones object
// trees for Instantiate, destroys at the end of the frame and loads scenes through the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly List<GameObject> deferred = new List<GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<Exception> Exceptions = new List<Exception>();
        internal static readonly List<Action> FixedStepHooks = new List<Action>();
        static int suspend;
        internal static int building;
        static float fixedAccumulator;

        class InvokeEntry { public MonoBehaviour target; public string method; public float due; public float repeat; }

        internal static void ResetAll()
        {
            foreach (var go in objects.ToArray()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); pendingStart.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); deferred.Clear();
            Exceptions.Clear(); suspend = 0; building = 0; fixedAccumulator = 0;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.sceneHandle = SceneManagement.SceneManager.activeHandle;
        }

        internal static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject>();
            void Walk(GameObject g) { list.Add(g); foreach (var c in g.transformRef.children.ToArray()) Walk(c.gameObjectRef); }
            Walk(root);
            return list;
        }

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed && !g.isAsset).ToArray();
        internal static IEnumerable<GameObject> AllObjects() => objects.ToArray();

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var go in LiveObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- components and activation ----

        internal static Component AddComponent(GameObject go, Type type, bool runAwake)
        {
            if (type == typeof(Transform)) return go.transformRef;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t, runAwake);
            if (type == typeof(RectTransform))
            {
                if (go.transformRef is RectTransform existing) return existing;
                var old = go.transformRef;
                var rt = new RectTransform { gameObjectRef = go };
                rt.localPositionValue = old.localPositionValue; rt.localRotationValue = old.localRotationValue; rt.localScaleValue = old.localScaleValue;
                rt.parentRef = old.parentRef;
                if (old.parentRef != null) old.parentRef.children[old.parentRef.children.IndexOf(old)] = rt;
                foreach (var ch in old.children) { ch.parentRef = rt; rt.children.Add(ch); }
                go.components[0] = rt; go.transformRef = rt;
                return rt;
            }
            var comp = (Component)Activator.CreateInstance(type, true);
            comp.gameObjectRef = go;
            go.components.Add(comp);
            if (runAwake && suspend == 0 && go.activeInHierarchy)
            {
                if (building > 0) { if (!deferred.Contains(go)) deferred.Add(go); }
                else Wake(comp);
            }
            return comp;
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            var go = c.gameObjectRef;
            if (c is Behaviour b)
            {
                if (!b.awoken) { b.awoken = true; SendMessageTo(b, "Awake", null); }
                if (b.destroyed || !go.activeInHierarchy) return;
                if (b.enabled && !b.onEnabled)
                {
                    b.onEnabled = true;
                    SendMessageTo(b, "OnEnable", null);
                    b.EngineEnabledChanged(true);
                }
                if (b.enabled && !b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
            }
            else c.EngineEnabledChanged(true);
        }

        static void Sleep(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.onEnabled)
                {
                    b.onEnabled = false;
                    SendMessageTo(b, "OnDisable", null);
                    b.EngineEnabledChanged(false);
                }
            }
            else c.EngineEnabledChanged(false);
        }

        static void WakeTree(GameObject root)
        {
            var tree = Tree(root).Where(g => g.activeInHierarchy).ToList();
            foreach (var go in tree)
                foreach (var c in go.components.ToArray())
                    if (go.activeInHierarchy) Wake(c);
        }

        internal static void OnActiveChanged(GameObject go, bool now)
        {
            if (suspend > 0 || go.isAsset) return;
            if (now)
            {
                if (building > 0) { if (!deferred.Contains(go)) deferred.Add(go); return; }
                WakeTree(go);
            }
            else
            {
                foreach (var g in Tree(go))
                    foreach (var c in g.components.ToArray())
                    {
                        Sleep(c);
                        if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                    }
            }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            var go = b.gameObjectRef;
            if (go == null || suspend > 0 || go.isAsset || !go.activeInHierarchy) return;
            if (b.enabled)
            {
                if (building > 0 && !b.awoken) { if (!deferred.Contains(go)) deferred.Add(go); return; }
                Wake(b);
            }
            else Sleep(b);
        }

        internal static void BeginBuild() => building++;
        internal static void EndBuild()
        {
            if (--building > 0) return;
            var list = deferred.ToList();
            deferred.Clear();
            foreach (var go in list) if (!go.destroyed && go.activeInHierarchy && !go.isAsset) WakeTree(go);
        }

        internal static void MarkAsset(GameObject root)
        {
            foreach (var g in Tree(root)) g.isAsset = true;
            deferred.RemoveAll(g => g.isAsset);
        }

        internal static void AdoptScene(GameObject go, GameObject parent)
        {
            foreach (var g in Tree(go)) g.sceneHandle = parent.sceneHandle;
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methods.TryGetValue(key, out var found)) return found;
            MethodInfo result = null;
            for (var t = type; t != null && result == null; t = t.BaseType)
                result = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition);
            methods[key] = result;
            return result;
        }

        internal static bool SendMessageTo(object target, string name, object arg)
        {
            var type = target.GetType();
            var m = arg != null ? FindMethod(type, name, 1) ?? FindMethod(type, name, 0) : FindMethod(type, name, 0) ?? FindMethod(type, name, 1);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            object result = Call(m, target, args);
            if (result is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, name);
            return true;
        }

        internal static object Call(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException ex) { Report(ex.InnerException ?? ex); return null; }
        }

        internal static void Report(Exception ex)
        {
            Exceptions.Add(ex);
            Debug.LogException(ex);
        }

        static void CallIfAny(Behaviour b, string name)
        {
            var m = FindMethod(b.GetType(), name, 0);
            if (m != null) Call(m, b, null);
        }

        // ---- coroutines and invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string methodName)
        {
            if (e == null) return null;
            if (mb.gameObjectRef == null || !mb.gameObjectRef.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{mb.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, root = e, methodName = methodName };
            c.stack.Push(e);
            mb.coroutines.Add(c);
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            c.wait = null;
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Report(ex); c.Stop(); return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.Stop(); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds ws) c.resumeAt = Time.time + ws.seconds;
                c.wait = y ?? Coroutine.NextFrame;
                return;
            }
        }

        static bool Ready(Coroutine c, int phase)
        {
            // phase 0: after Update, 1: end of frame, 2: after a fixed step
            switch (c.wait)
            {
                case WaitForEndOfFrame _: return phase == 1;
                case WaitForFixedUpdate _: return phase == 2;
                case WaitForSeconds _: return phase == 0 && Time.time >= c.resumeAt;
                case CustomYieldInstruction cy: return phase == 0 && !cy.keepWaiting;
                case Coroutine other: return phase == 0 && other.done;
                case AsyncOperation op: return phase == 0 && op.isDone;
                default: return phase == 0;
            }
        }

        static void RunCoroutines(int phase)
        {
            foreach (var c in routines.ToArray())
            {
                if (c.done) continue;
                if (phase == 0 && c.lastFrame == Time.frameCount) continue;
                if (Ready(c, phase)) Step(c);
            }
            routines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
            => invokes.Add(new InvokeEntry { target = mb, method = name, due = Time.time + time, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour mb, string name)
            => invokes.RemoveAll(i => i.target == (object)mb && (name == null || i.method == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name)
            => invokes.Any(i => i.target == (object)mb && (name == null || i.method == name));

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.target.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.due) continue;
                if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                var m = FindMethod(i.target.GetType(), i.method, 0);
                if (m == null) Debug.LogError($"Trying to Invoke method: {i.target.GetType().Name}.{i.method} couldn't be called.");
                else Call(m, i.target, null);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            if (t <= 0) obj.destroyPending = true;
            destroys.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = Tree(go);
                foreach (var g in tree) foreach (var c in g.components.ToArray()) Sleep(c);
                foreach (var g in tree)
                {
                    foreach (var c in g.components.ToArray()) KillComponent(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transformRef.parentRef?.children.Remove(go.transformRef);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) return;
                Sleep(comp);
                KillComponent(comp);
                comp.gameObjectRef?.components.Remove(comp);
            }
            else
            {
                if (obj is ScriptableObject) { SendMessageTo(obj, "OnDisable", null); SendMessageTo(obj, "OnDestroy", null); }
                obj.destroyed = true;
            }
        }

        static void KillComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); CancelInvoke(mb, null); }
            if (c is Behaviour b && b.awoken) SendMessageTo(b, "OnDestroy", null);
            c.destroyed = true;
            if (c is Behaviour bb) pendingStart.Remove(bb);
        }

        static void RunDestroys()
        {
            var due = destroys.Where(d => d.time <= Time.time || d.obj.destroyPending).ToList();
            destroys.RemoveAll(d => due.Contains(d));
            foreach (var d in due) if (!d.obj.destroyed) DestroyNow(d.obj);
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldSpace, (Vector3, Quaternion)? pose)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObjectRef;
            if (srcRoot == null)
            {
                // A member-wise copy shares every array, list and other reference field between
                // the original and the copy. Unity's Instantiate copies the object's serialized
                // fields instead, so the copy gets its own lists.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.instanceId = new Object().instanceId;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            suspend++;
            try
            {
                root = CloneTree(srcRoot, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component sc) CopyFields(sc, pair.Value, sc.GetType(), map, 0);
                root.name = srcRoot.name + "(Clone)";
                var st = srcRoot.transformRef;
                var rt = root.transformRef;
                if (parent == null || worldSpace)
                {
                    rt.localPositionValue = st.position; rt.localRotationValue = st.rotation; rt.localScaleValue = st.lossyScale;
                }
                if (parent != null) rt.SetParent(parent, worldSpace);
                else root.sceneHandle = SceneManagement.SceneManager.activeHandle;
                foreach (var g in Tree(root)) g.sceneHandle = root.sceneHandle;
                if (pose.HasValue) { rt.position = pose.Value.Item1; rt.rotation = pose.Value.Item2; }
            }
            finally { suspend--; }
            if (root.activeInHierarchy)
            {
                if (building > 0) deferred.Add(root);
                else WakeTree(root);
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelfValue = src.activeSelfValue;
            go.isStatic = src.isStatic;
            map[src] = go;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                if (c is Transform)
                {
                    if (c is RectTransform) AddComponent(go, typeof(RectTransform), false);
                    map[c] = go.transformRef;
                    continue;
                }
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObjectRef = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var ch in src.transformRef.children)
            {
                var cg = CloneTree(ch.gameObjectRef, map);
                cg.transformRef.parentRef = go.transformRef;
                go.transformRef.children.Add(cg.transformRef);
            }
            return go;
        }

        static readonly object Skip = new object();
        static readonly Assembly StubAssembly = typeof(Engine).Assembly;

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (f.DeclaringType.Assembly == StubAssembly) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in SerializedFields(type))
            {
                if (f.DeclaringType == typeof(Object) || f.DeclaringType == typeof(Component)) { if (f.Name != "hideFlags") continue; }
                var v = CopyValue(f.GetValue(src), f.FieldType, map, depth);
                if (!ReferenceEquals(v, Skip)) f.SetValue(dst, v);
            }
        }

        static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
        {
            // A null stays null here. Unity's serializer has no null for a field of a custom
            // serializable class, so in Unity the clone gets a new instance of that class instead.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            // A struct is returned as it stands, so any array, list or object reference inside it
            // is shared rather than copied or remapped to the clone. Unity copies the serialized
            // fields of a serializable struct the same way it copies those of a class.
            if (t.IsValueType) return v;
            if (depth > 8) return Skip;
            if (v is Array arr)
            {
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    var e = CopyValue(arr.GetValue(i), t.GetElementType(), map, depth + 1);
                    na.SetValue(ReferenceEquals(e, Skip) ? null : e, i);
                }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v)
                {
                    var c = CopyValue(e, t.GetGenericArguments()[0], map, depth + 1);
                    nl.Add(ReferenceEquals(c, Skip) ? null : c);
                }
                return nl;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == StubAssembly)
            {
                if (t.Assembly == StubAssembly && typeof(IEnumerable).IsAssignableFrom(t) && !t.IsDefined(typeof(SerializableAttribute), false)) return Skip;
                var n = RuntimeHelpers.GetUninitializedObject(t);
                var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor != null) n = ctor.Invoke(null);
                CopyFields(v, n, t, map, depth + 1);
                return n;
            }
            return Skip;
        }

        // ---- the frame ----

        internal static void Frame(float dt)
        {
            Time.Advance(dt);
            fixedAccumulator += Time.deltaTime;
            RunStarts();
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.fixedUnscaledTime += Time.fixedDeltaTime;
                Time.inFixedTimeStep = true;
                ForEachActive("FixedUpdate");
                foreach (var hook in FixedStepHooks.ToArray()) hook();
                Time.inFixedTimeStep = false;
                RunCoroutines(2);
            }
            ForEachActive("Update");
            RunInvokes();
            RunCoroutines(0);
            ForEachActive("LateUpdate");
            RunCoroutines(1);
            RunDestroys();
            SceneManagement.SceneManager.ProcessPending();
            Input.EndFrame();
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var b in list)
                {
                    if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    var m = FindMethod(b.GetType(), "Start", 0);
                    if (m == null) continue;
                    var r = Call(m, b, null);
                    if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e, "Start");
                }
            }
        }

        static void ForEachActive(string message)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || go.isAsset || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (c is Behaviour b && b.started && b.onEnabled && !b.destroyed && b.enabled && go.activeInHierarchy)
                        CallIfAny(b, message);
            }
        }

        /// <summary>Sends a message to every live, active behaviour (OnApplicationPause, OnApplicationQuit...).</summary>
        internal static void Broadcast(string message, object arg)
        {
            foreach (var go in LiveObjects())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) SendMessageTo(mb, message, arg);
        }

        /// <summary>Destroys every live object of the scenes other than the kept (DontDestroyOnLoad) one.</summary>
        internal static void UnloadScenes(int keepHandle)
        {
            foreach (var go in LiveObjects().Where(g => g.transformRef.parentRef == null && g.sceneHandle != keepHandle).ToArray())
                DestroyNow(go);
            destroys.RemoveAll(d => d.obj.destroyed);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly object NextFrame = new object();
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int lastFrame;
        internal bool done;
        internal Coroutine() { }
        internal void Stop()
        {
            done = true;
            owner?.coroutines.Remove(this);
        }
    }
}
