// NGUI replacement: helpers (NGUITools, NGUIMath).
using UnityEngine;

public static class NGUITools
{
    /// <summary>Adds a BoxCollider to go, or resizes the one it has, to cover its widgets; zero depth.</summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null) box = go.AddComponent<BoxCollider>();
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
        box.isTrigger = true;
        box.center = b.center;
        box.size = new Vector3(b.size.x, b.size.y, 0f);
        return box;
    }

    /// <summary>The first enabled camera on an active object that draws the given layer.</summary>
    internal static Camera FindCameraForLayer(int layer)
    {
        foreach (GameObject go in UnityHost.AllGameObjects)
        {
            if (!go.activeInHierarchy) continue;
            Camera cam = go.GetComponent<Camera>();
            if (cam != null && cam.enabled && (cam.cullingMask & (1 << layer)) != 0) return cam;
        }
        return null;
    }

    /// <summary>The camera's viewport in pixels.</summary>
    internal static Rect PixelRect(Camera cam)
    {
        Rect r = cam.rect;
        return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height);
    }
}

public static class NGUIMath
{
    /// <summary>Bounds, in root's local space, of every widget on an active object under root (root included).</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform root)
    {
        UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        foreach (UIWidget w in widgets)
        {
            Vector2 lo, hi;
            w.GetLocalRect(out lo, out hi);
            for (int i = 0; i < 4; i++)
            {
                Vector3 corner = new Vector3(i % 2 == 0 ? lo.x : hi.x, i < 2 ? lo.y : hi.y, 0f);
                Vector3 p = ToAncestor(w.transform, root, corner);
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    /// <summary>Carries a point from t's local space up to ancestor's local space (no inverse, so a zero scale on ancestor is fine).</summary>
    static Vector3 ToAncestor(Transform t, Transform ancestor, Vector3 p)
    {
        for (; t != null && t != ancestor; t = t.parent)
        {
            Vector3 s = t.localScale;
            p = t.localRotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
        }
        return p;
    }
}
