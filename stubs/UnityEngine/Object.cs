// Stand-in for the Unity engine: Object (identity, Unity null semantics, Destroy, Instantiate, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate here copies field by field: the shallow clone keeps every field of the original,
    /// serialized or not, and CloneValue deep-copies only arrays, List&lt;T&gt;, engine types and
    /// [Serializable] classes outside System, while sharing other references. Unity's Instantiate
    /// copies only serialized fields and leaves the others as a newly constructed instance has
    /// them.
    /// </summary>
    public class Object
    {
        static int s_NextId;
        int m_InstanceId = ++s_NextId;
        string m_Name = "";
        internal bool m_Destroyed;

        public string name { get { return EngineGetName(); } set { EngineSetName(value); } }
        internal virtual string EngineGetName() { return m_Name; }
        internal virtual void EngineSetName(string value) { m_Name = value; }

        public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            Object o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override int GetHashCode() { return m_InstanceId; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            UnityHost.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, so any object goes to
        /// UnityHost.DestroyNow, unlike Unity, which refuses to destroy an asset unless this
        /// argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            UnityHost.DestroyNow(obj);
        }

        /// <summary>
        /// Here the flag is set on any GameObject, child or root. Unity accepts only root
        /// GameObjects or components on them and logs a warning for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject) ((GameObject)target).m_DontDestroyOnLoad = true;
            else if (target is Component && !IsNull(((Component)target).m_GameObject)) ((Component)target).m_GameObject.m_DontDestroyOnLoad = true;
        }

        internal Object EngineShallowClone()
        {
            Object o = (Object)MemberwiseClone();
            o.m_InstanceId = ++s_NextId;
            o.m_Destroyed = false;
            return o;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (sourceGo == null)
            {
                Object copy = original.EngineShallowClone();
                map[original] = copy;
                CopyFields(copy, original.GetType(), map);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            // Engine bookkeeping is rebuilt: new GameObjects, Transforms and component lists.
            List<GameObject> sources = new List<GameObject>();
            CollectHierarchy(sourceGo.transform, sources);
            List<Component> clones = new List<Component>();
            foreach (GameObject src in sources)
            {
                GameObject dst = new GameObject(src.name, false);
                dst.m_ActiveSelf = src.m_ActiveSelf;
                dst.tag = src.tag;
                dst.layer = src.layer;
                map[src] = dst;
                Transform st = src.transform, dt = dst.transform;
                dt.m_LocalPosition = st.m_LocalPosition;
                dt.m_LocalRotation = st.m_LocalRotation;
                dt.m_LocalScale = st.m_LocalScale;
                map[st] = dt;
                foreach (Component c in src.m_Components)
                {
                    if (c is Transform) continue;
                    Component cc = (Component)c.EngineShallowClone();
                    cc.EngineResetClone(dst);
                    dst.m_Components.Add(cc);
                    map[c] = cc;
                    clones.Add(cc);
                }
            }
            foreach (GameObject src in sources)
            {
                if (src == sourceGo) continue;
                ((Transform)map[src.transform]).EngineAttach((Transform)map[src.transform.parent]);
            }
            foreach (Component cc in clones) CopyFields(cc, cc.GetType(), map);

            GameObject root = (GameObject)map[sourceGo];
            root.name = sourceGo.name + "(Clone)";
            foreach (GameObject src in sources) UnityHost.Register((GameObject)map[src]);
            if (root.activeInHierarchy) root.EngineActivateTree();
            return original is GameObject ? (Object)root : (Object)map[original];
        }

        static void CollectHierarchy(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.m_Children) CollectHierarchy(child, list);
        }

        // Fields declared by the engine's own base classes hold bookkeeping that EngineResetClone rebuilt.
        static bool IsBookkeeping(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(GameObject) || t == typeof(Transform);
        }

        static void CopyFields(object target, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (IsBookkeeping(t)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsValueType || f.FieldType == typeof(string)) continue;
                    object v = f.GetValue(target);
                    object nv = CloneValue(v, map);
                    if (!ReferenceEquals(v, nv)) f.SetValue(target, nv);
                }
            }
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            if (v is Object || v is Delegate || v is Type) return v;
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array src = (Array)v;
                Array copy = (Array)src.Clone();
                map[v] = copy;
                if (!t.GetElementType().IsValueType && src.Rank == 1)
                    for (int i = 0; i < src.Length; i++) copy.SetValue(CloneValue(src.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList copy = (IList)Activator.CreateInstance(t, src.Count);
                map[v] = copy;
                foreach (object e in src) copy.Add(CloneValue(e, map));
                return copy;
            }
            bool engineData = t.Assembly == typeof(Object).Assembly;
            bool serializableData = t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
            if (!t.IsValueType && (engineData || serializableData))
            {
                object copy = s_MemberwiseClone.Invoke(v, null);
                map[v] = copy;
                CopyFields(copy, t, map);
                return copy;
            }
            return v;
        }

        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum Space { World = 0, Self = 1 }
}
