// Stand-in for the Unity engine: Rigidbody (gravity and velocity integration, OnCollisionEnter/Exit by bounds overlap).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        List<Collider> m_Touching = new List<Collider>();

        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }

        // A moving (non-kinematic) body integrates, then compares its colliders' bounds with every other
        // solid collider. Messages go to this object and to the other one unless a moving body of its own
        // reports them there.
        internal override void EngineFixedStep(float fixedDeltaTime)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * fixedDeltaTime;
            transform.position += velocity * fixedDeltaTime;

            List<Collider> own = new List<Collider>(), others = new List<Collider>();
            foreach (Collider c in Physics.ActiveColliders())
                if (!c.isTrigger) (c.attachedRigidbody == this ? own : others).Add(c);
            List<Collider> touching = new List<Collider>();
            foreach (Collider o in others)
                foreach (Collider c in own)
                    if (c.bounds.Intersects(o.bounds)) { touching.Add(o); break; }

            List<Collider> before = m_Touching;
            m_Touching = touching;
            foreach (Collider o in touching) if (!before.Contains(o)) Report("OnCollisionEnter", o, own);
            foreach (Collider o in before) if (o != null && !touching.Contains(o)) Report("OnCollisionExit", o, own);
        }

        void Report(string message, Collider other, List<Collider> own)
        {
            Rigidbody otherBody = other.attachedRigidbody;
            Vector3 relative = velocity - (otherBody != null ? otherBody.velocity : Vector3.zero);
            gameObject.SendMessage(message, new Collision(other, relative), SendMessageOptions.DontRequireReceiver);
            if ((otherBody == null || otherBody.isKinematic) && own.Count > 0)
                other.gameObject.SendMessage(message, new Collision(own[0], relative), SendMessageOptions.DontRequireReceiver);
        }
    }
}
