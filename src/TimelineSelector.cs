using UnityEngine;

/// <summary>
/// The interval handle on the timeline bar ("TimelineBackground"). Its two edges, measured along
/// the bar (0 at the bar's left end, 1 at its right), give the interval of dates shown, and the
/// user drags it along the bar, kept inside the bounds the selected map allows.
/// </summary>
public class TimelineSelector : MonoBehaviour
{
    private Transform bar;
    private Camera uiCamera;
    private float minBound = 0.0f;
    private float maxBound = 1.0f;
    private bool dragging = false;

    /// <summary>
    /// Called from the lesson manager's Initialize, which may run before this object's Start.
    /// </summary>
    public void Init()
    {
        bar = GameObject.Find("TimelineBackground").transform;
        uiCamera = GameObject.Find("Camera").GetComponent<Camera>();
        minBound = 0.0f;
        maxBound = 1.0f;
        dragging = false;
    }

    public void LimitBounds(float min, float max)
    {
        minBound = min;
        maxBound = max;
    }

    /// <summary>
    /// Centres the interval on percentage, moved back so that it stays inside the bounds; e.g. with
    /// bounds 0..1 and an interval 0.2 wide, 0.95 puts it at 0.8..1.
    /// </summary>
    public void PositionSelectorAtPercentage(float percentage)
    {
        float halfWidth = (GetRightIntervalPercentage() - GetLeftIntervalPercentage()) * 0.5f;
        Vector3 onBar = bar.InverseTransformPoint(transform.position);
        onBar.x = Mathf.Clamp(percentage, minBound + halfWidth, maxBound - halfWidth) - 0.5f;
        transform.position = bar.TransformPoint(onBar);
    }

    public float GetLeftIntervalPercentage()
    {
        return bar.InverseTransformPoint(transform.TransformPoint(new Vector3(-0.5f, 0.0f, 0.0f))).x + 0.5f;
    }

    public float GetRightIntervalPercentage()
    {
        return bar.InverseTransformPoint(transform.TransformPoint(new Vector3(0.5f, 0.0f, 0.0f))).x + 0.5f;
    }

    public bool IsBeingDragged()
    {
        return dragging;
    }

    void OnPress(bool isDown)
    {
        dragging = isDown;
    }

    /// <summary>
    /// NGUI gives the drag in screen pixels; it moves the interval by the same part of the bar's
    /// length on screen.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        float barPixels = uiCamera.WorldToScreenPoint(bar.TransformPoint(new Vector3(0.5f, 0.0f, 0.0f))).x - uiCamera.WorldToScreenPoint(bar.TransformPoint(new Vector3(-0.5f, 0.0f, 0.0f))).x;
        PositionSelectorAtPercentage((GetLeftIntervalPercentage() + GetRightIntervalPercentage()) * 0.5f + delta.x / barPixels);
    }
}
