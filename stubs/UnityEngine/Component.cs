// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (lifecycle, coroutines).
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

        internal override string EngineGetName() { return ReferenceEquals(m_GameObject, null) ? base.EngineGetName() : m_GameObject.name; }
        internal override void EngineSetName(string value) { if (ReferenceEquals(m_GameObject, null)) base.EngineSetName(value); else m_GameObject.name = value; }

        public Renderer renderer { get { return m_GameObject.renderer; } }
        public Animation animation { get { return m_GameObject.animation; } }
        public Camera camera { get { return m_GameObject.camera; } }
        public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }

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

        public void StopAllCoroutines() { UnityHost.StopCoroutines(this, null); }

        public static void print(object message) { Debug.Log(message); }
    }
}
