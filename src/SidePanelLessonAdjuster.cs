/*
 * Once Start has found the LessonBackground, LessonTitle and Parts children by name, the first
 * Update makes the background taller for a title spanning more than one line, centres the title
 * vertically in it and places Parts just below it.
 */
using UnityEngine;

public class SidePanelLessonAdjuster : MonoBehaviour
{
    GameObject background;
    GameObject parts;
    GameObject title;
    private bool initialized;

    void Start()
    {
        foreach (Transform t in gameObject.GetComponentsInChildren(typeof(Transform), true))
        {
            if (t.gameObject.name == "LessonBackground")
            {
                background = t.gameObject;    
            }
            else if (t.gameObject.name == "LessonTitle")
            {
                title = t.gameObject;
            }
            else if (t.gameObject.name == "Parts")
            {
                parts = t.gameObject;
            }
        }
    }

    void Initialize()
    {
        initialized = true;
        float heightOfTitleRelativeToOneLine = title.GetComponent<UILabel>().relativeSize.y;
        Vector2 relativeSize = background.GetComponent<UIStretch>().relativeSize;

        // Each line beyond the first adds half the single-line height: 0.05 with a three-line
        // title becomes 0.05 + 0.05 * 0.5 * 2 = 0.1.
        relativeSize.y = relativeSize.y + relativeSize.y * 0.5f * (heightOfTitleRelativeToOneLine - 1);

        background.GetComponent<UIStretch>().relativeSize = relativeSize;

        Vector3 localPosition = title.transform.localPosition;
        // With relative height 0.1 and Screen.height 800, the title sits at y -40 and Parts at
        // -82, 2 units below the background's bottom edge.
        localPosition.y = -background.GetComponent<UIStretch>().relativeSize.y * Screen.height * 0.5f;
        title.transform.localPosition = localPosition;

        Vector3 secondaryLocalPosition = parts.transform.localPosition;
        secondaryLocalPosition.y = -background.GetComponent<UIStretch>().relativeSize.y * Screen.height - 2;
        parts.transform.localPosition = secondaryLocalPosition;
    }

    void Update()
    {
        if (!initialized)
        {
            Initialize();
        }
    }
}
