// NGUI replacement: UIPanel (clip rectangle) and SpringPanel (eases a panel to a local position).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    /// <summary>Clip rectangle in the panel's local space: centre x, centre y, width, height.</summary>
    public Vector4 clipRange;
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    /// <summary>Starts (or retargets) the spring on the panel's object and returns it.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 before = transform.localPosition;
        // Exponential approach: the remaining distance shrinks by exp(-strength * dt) each frame.
        Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Mathf.Min(Time.deltaTime, 1f)));
        if ((after - target).magnitude < 0.001f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;

        // The clip rectangle moves the other way, so what the panel shows scrolls while the view stays put.
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector4 cr = panel.clipRange;
            cr.x -= after.x - before.x;
            cr.y -= after.y - before.y;
            panel.clipRange = cr;
        }
    }
}
