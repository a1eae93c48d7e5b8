/*
 * Lays out one step row: the first Update grows the background for a multi-line title, centres the
 * title and puts the description tween below it, remembering that height as the closed size. On
 * every later frame the background height is recomputed from the description's measured bounds and
 * current y scale, so it follows the open and close tween. The lesson, part and step indices are
 * set by the lesson menu builder and matched by ShowStep.
 */
using UnityEngine;

public class SidePanelStepAdjuster : MonoBehaviour
{
    GameObject background;
    GameObject description;
    GameObject title;
    public int lesson;
    public int part;
    public int step;

    private bool initialized;
    private float closedBackgroundSize;

    void Start()
    {
        foreach (Transform t in gameObject.GetComponentsInChildren(typeof(Transform), true))
        {
            if (t.gameObject.name == "StepBackground")
            {
                background = t.gameObject;    
            }
            else if (t.gameObject.name == "StepTitle")
            {
                title = t.gameObject;
            }
            else if (t.gameObject.name == "DescriptionTween")
            {
                description = t.gameObject;
            }
        }
    }

    void Initialize()
    {
        initialized = true;
        float heightOfTitleRelativeToOneLine = title.GetComponent<UILabel>().relativeSize.y;
        Vector2 relativeSize = background.GetComponent<UIStretch>().relativeSize;

        // Steps add three quarters of the single-line height per extra title line, e.g. 0.06 with
        // two lines becomes 0.105.
        relativeSize.y = relativeSize.y + relativeSize.y * 0.75f * (heightOfTitleRelativeToOneLine - 1);

        background.GetComponent<UIStretch>().relativeSize = relativeSize;

        Vector3 localPosition = title.transform.localPosition;
        localPosition.y = -background.GetComponent<UIStretch>().relativeSize.y * Screen.height * 0.5f;
        title.transform.localPosition = localPosition;

        Vector3 secondaryLocalPosition = description.transform.localPosition;
        secondaryLocalPosition.y = -background.GetComponent<UIStretch>().relativeSize.y * Screen.height - 2;
        description.transform.localPosition = secondaryLocalPosition;
        // This title-adjusted height is the base that Update adds the description height to.
        closedBackgroundSize = background.GetComponent<UIStretch>().relativeSize.y;
    }

    void Update()
    {
        if (!initialized)
        {
            Initialize();
        }

        // Example: closed size 0.06, description scale y 0.5 in mid-tween, bounds height 200 and
        // Screen.height 800 give 0.06 + 0.5 * 234 / 800 = 0.20625; at scale 0 the background falls
        // back to its closed size.
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(description.transform);
        Vector2 relativeSize = background.GetComponent<UIStretch>().relativeSize;
        relativeSize.y = closedBackgroundSize + description.transform.localScale.y * (bounds.size.y * 1.17f) / Screen.height;
        background.GetComponent<UIStretch>().relativeSize = relativeSize;
    }
}
