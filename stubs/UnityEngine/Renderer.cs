// Stand-in for the Unity engine: Renderer (materials, world bounds), MeshRenderer, LineRenderer (keeps its points), ParticleSystemRenderer.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_Shared;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial { get { return m_Shared; } set { m_Shared = value; } }

        /// The first read copies the shared material into an instance of this renderer's own, named "<name> (Instance)".
        public Material material
        {
            get
            {
                if (m_Shared != null && !ReferenceEquals(m_Shared.m_Owner, this))
                {
                    Material instance = new Material(m_Shared);
                    instance.name = m_Shared.name + " (Instance)";
                    instance.m_Owner = this;
                    m_Shared = instance;
                }
                return m_Shared;
            }
            set { m_Shared = value; }
        }

        /// World AABB of the MeshFilter's mesh bounds, or a unit box at the position when there is no mesh.
        public Bounds bounds
        {
            get
            {
                MeshFilter f = GetComponent<MeshFilter>();
                if (f == null || f.sharedMesh == null) return new Bounds(transform.position, Vector3.one);
                return Physics.TransformBounds(transform, f.sharedMesh.bounds);
            }
        }
    }

    public class MeshRenderer : Renderer {}

    public sealed class ParticleSystemRenderer : Renderer {}

    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; private set; } = 1f;
        public float endWidth { get; private set; } = 1f;

        public int positionCount { get { return m_Positions.Length; } }

        public void SetVertexCount(int count)
        {
            Vector3[] p = new Vector3[Math.Max(0, count)];
            Array.Copy(m_Positions, p, Math.Min(p.Length, m_Positions.Length));
            m_Positions = p;
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Length) throw new IndexOutOfRangeException("LineRenderer.SetPosition index out of bounds!");
            m_Positions[index] = position;
        }

        public Vector3 GetPosition(int index) { return m_Positions[index]; }

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }
}
