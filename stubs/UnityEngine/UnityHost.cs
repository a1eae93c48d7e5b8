// Stand-in for the Unity engine: the host's frame loop (messages, coroutines, deferred Destroy, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        static readonly Dictionary<string, Type> s_ComponentTypes = new Dictionary<string, Type>();
        static double s_Time, s_RealTime;
        static bool s_LoadPending;
        static int s_LoadIndex;
        static string s_LoadName;

        /// <summary>Every live (not destroyed) GameObject, active or not, in creation order.</summary>
        public static IEnumerable<GameObject> AllGameObjects { get { return s_Objects.ToArray(); } }

        public static int LoadedLevel { get; set; }
        public static string LoadedLevelName { get; set; } = "";
        public static string[] LevelNames { get; set; }
        // The project's layer names (Tags and Layers settings), index = layer; built-in layers need no entry.
        public static string[] UserLayers { get; set; } = new string[32];
        public static GameObject[] LastLoadSurvivors { get; private set; } = new GameObject[0];
        public static Action<int, string> LevelBuilder { get; set; }

        /// <summary>Exceptions thrown by scripts during engine calls: logged and kept, as Unity logs and goes on.</summary>
        public static List<Exception> LoggedExceptions { get; } = new List<Exception>();

        // The host parses and formats numbers with the invariant culture, as the scripts' data expects.
        static UnityHost() { CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

        public static void Reset()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_PendingDestroy.Clear();
            s_LoadPending = false;
            s_Time = s_RealTime = 0.0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.fixedDeltaTime = 0.02f;
            Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            LoadedLevel = 0;
            LoadedLevelName = "";
            LastLoadSurvivors = new GameObject[0];
            LevelBuilder = null;
            LoggedExceptions.Clear();
            ResetHostState();
        }

        public static void RunFrames(int count, float deltaTime = 0.02f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        public static void RunSeconds(float seconds, float deltaTime = 0.02f)
        {
            RunFrames((int)Math.Ceiling(seconds / deltaTime - 1e-4), deltaTime);
        }

        /// <summary>One frame in Unity's order.</summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            s_Time += Time.deltaTime;
            s_RealTime += deltaTime;
            Time.time = (float)s_Time;
            Time.realtimeSinceStartup = (float)s_RealTime;
            // Each frame runs exactly one FixedUpdate and one fixed engine step using the frame's
            // scaled delta. Any fixedDeltaTime a script sets is overwritten here. Unity runs
            // FixedUpdate zero or more times per frame at its own fixed interval, and none at all
            // while timeScale is 0.
            Time.fixedDeltaTime = Time.deltaTime;

            RunStarts();
            Broadcast("FixedUpdate");
            RunEngineSteps(true, Time.fixedDeltaTime);
            RunStarts();
            Broadcast("Update");
            RunCoroutines(false);
            RunEngineSteps(false, Time.deltaTime);
            RunStarts();
            Broadcast("LateUpdate");
            GUI.BeginFrame();
            // OnGUI is broadcast once per frame here; Unity calls it at least twice per frame, for
            // the layout and repaint events, plus once for each input event.
            Broadcast("OnGUI");
            RunCoroutines(true);
            Input.AdvanceFrame();
            // Pending destroys run only after OnGUI here, so an object destroyed in Update still
            // gets LateUpdate and OnGUI this frame. Unity finishes such destruction before
            // rendering, which comes ahead of OnGUI's repaint.
            RunDestroys();
            RunLoad();
        }

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        // Every live component of an active object, taken from a snapshot; one that a script destroyed or
        // deactivated earlier in the same pass is skipped.
        static IEnumerable<Component> ActiveComponents()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && go.activeInHierarchy) yield return c;
            }
        }

        static void RunStarts()
        {
            foreach (Component c in ActiveComponents())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Started || !mb.m_Awoken || !mb.m_Enabled) continue;
                mb.m_Started = true;
                CallMessage(mb, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (Component c in ActiveComponents())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || !mb.m_Enabled || !mb.m_Started) continue;
                CallMessage(mb, message);
            }
        }

        static void RunEngineSteps(bool fixedStep, float dt)
        {
            foreach (Component c in ActiveComponents())
            {
                Behaviour b = c as Behaviour;
                if (b != null && !b.m_Enabled) continue;
                try
                {
                    if (fixedStep) c.EngineFixedStep(dt); else c.EngineStep(dt);
                }
                catch (Exception e) { LogException(e, c.GetType().Name + (fixedStep ? ".EngineFixedStep" : ".EngineStep")); }
            }
        }

        // ---- reflection-based messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_Methods.TryGetValue(type, out byName)) s_Methods[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
                byName[name] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls a lifecycle message (no parameters) on a MonoBehaviour; the most derived declaration wins.</summary>
        internal static bool CallMessage(Component target, string message)
        {
            MonoBehaviour mb = target as MonoBehaviour;
            if (mb == null) return false;
            foreach (MethodInfo m in Methods(mb.GetType(), message))
            {
                if (m.GetParameters().Length != 0) continue;
                Call(mb, m, null);
                return true;
            }
            return false;
        }

        // A message method returning IEnumerator runs as a coroutine, as in Unity.
        static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            object result;
            try { result = m.Invoke(mb, args); }
            catch (Exception e) { LogException(e, mb.GetType().Name + "." + m.Name); return; }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && m.ReturnType == typeof(IEnumerator)) StartCoroutine(mb, routine);
        }

        // Picks the receiver for a message with an optional argument: a one-parameter method taking the
        // argument, else a method without parameters.
        static bool TryBind(MonoBehaviour mb, string name, object value, out MethodInfo method, out object[] args)
        {
            MethodInfo zero = null;
            foreach (MethodInfo m in Methods(mb.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (zero == null) zero = m; if (value == null) break; continue; }
                object converted;
                if (ps.Length == 1 && (value != null || zero == null) && TryConvert(value, ps[0].ParameterType, out converted))
                {
                    method = m;
                    args = new object[] { converted };
                    return true;
                }
            }
            method = zero;
            args = null;
            return zero != null;
        }

        static bool TryConvert(object value, Type type, out object converted)
        {
            converted = value;
            if (value == null) return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            if (type.IsInstanceOfType(value)) return true;
            if (type.IsPrimitive && value.GetType().IsPrimitive)
            {
                try { converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture); return true; }
                catch (Exception) { return false; }
            }
            return false;
        }

        /// <summary>SendMessage to every MonoBehaviour of a GameObject; true when one received it.</summary>
        internal static bool Deliver(GameObject go, string methodName, object value)
        {
            if (Object.IsNull(go)) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                MethodInfo m;
                object[] args;
                if (!TryBind(mb, methodName, value, out m, out args)) continue;
                received = true;
                Call(mb, m, args);
            }
            return received;
        }

        internal static Type FindComponentType(string name)
        {
            Type found;
            if (s_ComponentTypes.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
                if (found != null) break;
            }
            if (found != null) s_ComponentTypes[name] = found;
            return found;
        }

        static void LogException(Exception e, string where)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            LoggedExceptions.Add(e);
            Debug.LogError(where + ": " + e);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine until its next yield; a yielded IEnumerator runs nested.
        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    LogException(e, co.m_Owner.GetType().Name + " coroutine");
                    StopCoroutine(co);
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { StopCoroutine(co); return; }
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = y;
                co.m_YieldFrame = Time.frameCount;
                WaitForSeconds w = y as WaitForSeconds;
                if (w != null) co.m_WaitUntil = Time.time + w.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || co.m_YieldFrame >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_WaitUntil;
            Coroutine other = w as Coroutine;
            if (other != null) return other.m_Done;
            WWW www = w as WWW;
            if (www != null) return www.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (Object.IsNull(co.m_Owner)) { StopCoroutine(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        internal static void StopCoroutine(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
        }

        // Stops the owner's coroutines running routine, or all of them when routine is null.
        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (ReferenceEquals(co.m_Owner, owner) && (routine == null || ReferenceEquals(co.m_Routine, routine)))
                    StopCoroutine(co);
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, delay > 0f ? Time.time + delay : float.NegativeInfinity));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> p in s_PendingDestroy.ToArray())
            {
                if (Time.time < p.Value) continue;
                s_PendingDestroy.Remove(p);
                DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            GameObject go = obj as GameObject;
            if (go != null) { DestroyGameObject(go); return; }
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            Component c = obj as Component;
            if (c == null) { obj.m_Destroyed = true; return; }
            c.EngineDeactivate();
            if (c.m_Awoken) CallMessage(c, "OnDestroy");
            if (!ReferenceEquals(c.m_GameObject, null)) c.m_GameObject.m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> tree = new List<GameObject> { go };
            foreach (Transform t in go.transform.EngineDescendants()) tree.Add(t.m_GameObject);
            foreach (GameObject g in tree)
                foreach (Component c in g.m_Components.ToArray()) c.EngineDeactivate();
            foreach (GameObject g in tree)
                foreach (Component c in g.m_Components.ToArray())
                    if (c.m_Awoken) CallMessage(c, "OnDestroy");
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_Components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null) StopCoroutines(mb, null);
                    c.m_Destroyed = true;
                }
                g.m_Destroyed = true;
            }
            go.transform.EngineAttach(null);
            s_Objects.RemoveAll(g => g.m_Destroyed);
        }

        // ---- level loading ----

        internal static void RequestLoadLevel(int index, string name)
        {
            s_LoadPending = true;
            s_LoadIndex = index;
            s_LoadName = name ?? "";
        }

        static void RunLoad()
        {
            if (!s_LoadPending) return;
            s_LoadPending = false;
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
            LoadedLevel = s_LoadIndex;
            LoadedLevelName = s_LoadName;
            LastLoadSurvivors = s_Objects.ToArray();
            if (LevelBuilder != null) LevelBuilder(s_LoadIndex, s_LoadName);
        }
    }
}
