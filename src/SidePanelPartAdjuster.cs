/*
 * Once Start has found the PartBackground, PartTitle and Steps children by name, the first Update
 * enlarges the part's background to fit a multi-line title, centres the title in it and places
 * Steps just below. The lesson and part indices are set by the lesson menu builder and matched
 * against in ShowStep and ShowPart.
 */
using UnityEngine;

public class SidePanelPartAdjuster : MonoBehaviour
{
    GameObject background;
    GameObject steps;
    GameObject title;

    public int lesson;
    public int part;

    private bool initialized;

    void Start()
    {
        foreach (Transform t in gameObject.GetComponentsInChildren(typeof(Transform), true))
        {
            if (t.gameObject.name == "PartBackground")
            {
                background = t.gameObject;    
            }
            else if (t.gameObject.name == "PartTitle")
            {
                title = t.gameObject;
            }
            else if (t.gameObject.name == "Steps")
            {
                steps = t.gameObject;
            }
        }
    }

    void Initialize()
    {
        initialized = true;
        float heightOfTitleRelativeToOneLine = title.GetComponent<UILabel>().relativeSize.y;
        Vector2 relativeSize = background.GetComponent<UIStretch>().relativeSize;

        // Each title line beyond the first adds half the single-line height, so a two-line title
        // makes 0.06 into 0.09.
        relativeSize.y = relativeSize.y + relativeSize.y * 0.5f * (heightOfTitleRelativeToOneLine - 1);

        background.GetComponent<UIStretch>().relativeSize = relativeSize;

        Vector3 localPosition = title.transform.localPosition;
        localPosition.y = -background.GetComponent<UIStretch>().relativeSize.y * Screen.height * 0.5f;
        title.transform.localPosition = localPosition;

        Vector3 secondaryLocalPosition = steps.transform.localPosition;
        // The steps container starts 2 units below the background's bottom edge, for example at y
        // -74 for height 0.09 on a screen 800 pixels high.
        secondaryLocalPosition.y = -background.GetComponent<UIStretch>().relativeSize.y * Screen.height - 2;
        steps.transform.localPosition = secondaryLocalPosition;
    }

    void Update()
    {
        if (!initialized)
        {
            Initialize();
        }
    }
}
