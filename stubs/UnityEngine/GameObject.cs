// Stand-in for the Unity engine: GameObject (components, activation, messages, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        readonly Transform m_Transform;
        string m_Tag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Transform.m_Awoken = true;
            m_Components.Add(m_Transform);
            if (register) UnityHost.Register(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        /// <summary>
        /// Any int is kept as the layer here, while Unity accepts only 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return !m_Destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was == now) return;
            if (now) EngineActivateTree(); else EngineDeactivateTree();
        }

        // Awake (first time) and OnEnable down the subtree that has just become active.
        internal void EngineActivateTree()
        {
            foreach (Component c in m_Components.ToArray())
                if (activeInHierarchy) c.EngineActivate();
            foreach (Transform child in m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf && child.m_GameObject.activeInHierarchy) child.m_GameObject.EngineActivateTree();
        }

        internal void EngineDeactivateTree()
        {
            foreach (Component c in m_Components.ToArray()) c.EngineDeactivate();
            foreach (Transform child in m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) child.m_GameObject.EngineDeactivateTree();
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
                throw new ArgumentException("AddComponent: not a component type: " + componentType);
            if (componentType == typeof(Transform)) return m_Transform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (activeInHierarchy) c.EngineActivate();
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(string className)
        {
            Type t = UnityHost.FindComponentType(className);
            if (t == null) { Debug.LogError("AddComponent: no script class named " + className); return null; }
            return AddComponent(t);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type) return c;
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c)) found.Add(c);
            return TypedArray(found, type);
        }

        public T[] GetComponents<T>() { return (T[])(object)GetComponents(typeof(T)); }

        public Component GetComponentInChildren(Type type)
        {
            Component[] all = GetComponentsInChildren(type, false);
            return all.Length > 0 ? all[0] : null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(m_Transform, type, includeInactive, found);
            return TypedArray(found, type);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return (T[])(object)GetComponentsInChildren(typeof(T), includeInactive); }

        static void CollectInChildren(Transform t, Type type, bool includeInactive, List<Component> found)
        {
            GameObject go = t.m_GameObject;
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components)
                if (type.IsInstanceOfType(c)) found.Add(c);
            foreach (Transform child in t.m_Children) CollectInChildren(child, type, includeInactive, found);
        }

        // An array whose element type is the asked type, so that a cast to e.g. UISprite[] works.
        static Component[] TypedArray(List<Component> list, Type type)
        {
            Type element = typeof(Component).IsAssignableFrom(type) ? type : typeof(Component);
            Array a = Array.CreateInstance(element, list.Count);
            for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
            return (Component[])a;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!UnityHost.Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // The name is compared whole, so a path such as "Parent/Child" finds only an object
            // named exactly that, unlike Unity, which walks the hierarchy along such a path.
            foreach (GameObject go in UnityHost.AllGameObjects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}
