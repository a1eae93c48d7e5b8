using UnityEngine;

/// <summary>
/// Sits on each event of a history timeline, beside its SelectableObject; its parent is its map.
/// startYear and endYear are its span along the timeline bar (0..1), and lesson, part and step name
/// the topic step that tells of it (lesson -1 for none).
/// </summary>
public class TimelineEvent : MonoBehaviour
{
    public float startYear;
    public float endYear;
    public int lesson = -1;
    public int part;
    public int step;
    /// <summary>
    /// The event a copy stands for, whose map and step are used when the copy is clicked; left empty
    /// it is the event itself.
    /// </summary>
    public TimelineEvent originalEvent;

    void Awake()
    {
        if (originalEvent == null)
        {
            originalEvent = this;
        }
    }
}
