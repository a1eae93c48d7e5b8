using UnityEngine;

/// <summary>
/// Sits on each map of a history timeline, beside its SelectableObject: the part of the timeline
/// bar (0 at its left end, 1 at its right) the selector may cover while this map is shown, and the
/// map it is a detail of.
/// </summary>
public class TimelineRuler : MonoBehaviour
{
    public float minDatePercentage = 0.0f;
    public float maxDatePercentage = 1.0f;
    public GameObject parentRuler;
}
