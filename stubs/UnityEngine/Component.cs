// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (lifecycle, coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return ReferenceEquals(m_GameObject, null) ? null : m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        internal override string EngineGetName() { return ReferenceEquals(m_GameObject, null) ? base.EngineGetName() : m_GameObject.name; }
        internal override void EngineSetName(string value) { if (ReferenceEquals(m_GameObject, null)) base.EngineSetName(value); else m_GameObject.name = value; }

        public Renderer renderer { get { return m_GameObject.renderer; } }
        public Animation animation { get { return m_GameObject.animation; } }
        public Collider collider { get { return m_GameObject.collider; } }
        public Camera camera { get { return m_GameObject.camera; } }
        public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
        public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public Component[] GetComponentsInChildren(Type type) { return m_GameObject.GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object value) { m_GameObject.BroadcastMessage(methodName, value); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName) { m_GameObject.SendMessageUpwards(methodName); }
        public void SendMessageUpwards(string methodName, object value) { m_GameObject.SendMessageUpwards(methodName, value); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { m_GameObject.SendMessageUpwards(methodName, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessageUpwards(methodName, value, options); }

        /// <summary>Engine hook run each frame after FixedUpdate (for a Behaviour only when enabled).</summary>
        internal virtual void EngineFixedStep(float fixedDeltaTime) { }

        /// <summary>Engine hook run each frame after Update and the coroutines, before LateUpdate.</summary>
        internal virtual void EngineStep(float deltaTime) { }

        // Awake once, then OnEnable when the behaviour is enabled and its object active.
        internal void EngineActivate()
        {
            if (m_Destroyed || ReferenceEquals(m_GameObject, null)) return;
            if (!m_Awoken)
            {
                m_Awoken = true;
                UnityHost.CallMessage(this, "Awake");
            }
            Behaviour b = this as Behaviour;
            if (b != null && !m_Destroyed && b.m_Enabled && !b.m_EnableCalled && m_GameObject.activeInHierarchy)
            {
                b.m_EnableCalled = true;
                UnityHost.CallMessage(this, "OnEnable");
            }
        }

        internal void EngineDeactivate()
        {
            Behaviour b = this as Behaviour;
            if (b != null && b.m_EnableCalled)
            {
                b.m_EnableCalled = false;
                UnityHost.CallMessage(this, "OnDisable");
            }
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null) mb.StopAllCoroutines();
        }

        // A clone made by Instantiate starts as a fresh component of its new GameObject.
        internal void EngineResetClone(GameObject owner)
        {
            m_GameObject = owner;
            m_Awoken = false;
            Behaviour b = this as Behaviour;
            if (b != null) b.m_EnableCalled = false;
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null) mb.m_Started = false;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_EnableCalled;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_Destroyed || ReferenceEquals(m_GameObject, null) || !m_Awoken || !m_GameObject.activeInHierarchy) return;
                if (value && !m_EnableCalled) { m_EnableCalled = true; UnityHost.CallMessage(this, "OnEnable"); }
                else if (!value && m_EnableCalled) { m_EnableCalled = false; UnityHost.CallMessage(this, "OnDisable"); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine) { return UnityHost.StartCoroutine(this, routine); }

        public void StopCoroutine(IEnumerator routine) { UnityHost.StopCoroutines(this, routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) UnityHost.StopCoroutine(routine); }
        public void StopAllCoroutines() { UnityHost.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { UnityHost.AddInvoke(this, methodName, time); }

        public static void print(object message) { Debug.Log(message); }
    }
}
