// Stand-in for the Unity engine: Camera (projection maths for screen, viewport and world points; nothing is drawn).
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        float m_Aspect = -1f;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public int cullingMask { get; set; } = -1;

        /// Normalized viewport rectangle on the screen.
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get
            {
                Rect r = rect;
                float x0 = Mathf.Clamp01(r.x), y0 = Mathf.Clamp01(r.y), x1 = Mathf.Clamp01(r.x + r.width), y1 = Mathf.Clamp01(r.y + r.height);
                return new Rect(x0 * Screen.width, y0 * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height);
            }
        }

        /// Width over height of the viewport unless set.
        public float aspect
        {
            get { if (m_Aspect > 0f) return m_Aspect; Rect p = pixelRect; return p.height > 0f ? p.width / p.height : 1f; }
            set { m_Aspect = value; }
        }

        /// The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in UnityHost.AllGameObjects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    foreach (Component c in go.m_Components)
                    {
                        Camera cam = c as Camera;
                        if (cam != null && cam.enabled) return cam;
                    }
                }
                return null;
            }
        }

        public static Camera mainCamera { get { return main; } }

        // Camera-space point (x right, y up, z forward) for a viewport point at depth z.
        Vector3 ViewportToLocal(float vx, float vy, float z)
        {
            float halfH = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            return new Vector3((2f * vx - 1f) * halfH * aspect, (2f * vy - 1f) * halfH, z);
        }

        Vector3 LocalToWorld(Vector3 local) { return transform.position + transform.rotation * local; }

        Vector2 ScreenToViewport(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector2((p.x - r.x) / r.width, (p.y - r.y) / r.height);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 v = ScreenToViewport(position);
            return LocalToWorld(ViewportToLocal(v.x, v.y, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
            float vx = local.x / (halfH * aspect) * 0.5f + 0.5f, vy = local.y / halfH * 0.5f + 0.5f;
            Rect r = pixelRect;
            return new Vector3(r.x + vx * r.width, r.y + vy * r.height, local.z);
        }

        /// A ray from the near plane through the screen point (parallel to forward when orthographic).
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector2 v = ScreenToViewport(position);
            Vector3 origin = LocalToWorld(ViewportToLocal(v.x, v.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
        }
    }
}
