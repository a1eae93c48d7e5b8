/*
 * Sizes a UIPanel's clip rectangle in pixels from the background's relative anchor offset and
 * stretch size, after making the background compute those values first, then keeps the clip centre
 * moving against the panel's own local y so the clipped area stays in place.
 */
using UnityEngine;

public class SidePanelAdjuster : MonoBehaviour
{
    public GameObject reference; // Must be set to Background

    UIPanel panel;
    float delta;

    void Awake()
    {
        panel = gameObject.GetComponent<UIPanel>();

        // The background is initialised explicitly because Unity does not fix the order of Awake
        // calls between objects; its initialized flag keeps its own Awake from running the sizing
        // twice.
        reference.GetComponent<SidePanelBackgroundAdjuster>().Init();

        Vector2 position = reference.GetComponent<UIAnchor>().relativeOffset;
        Vector2 size = reference.GetComponent<UIStretch>().relativeSize;

        // Example: with Screen.width 1280 and relative x 0.25, x = 320 - 640 = -320, i.e. offsets
        // are measured from the screen centre.
        float x = position.x * Screen.width - Screen.width * 0.5f; 
        float y = position.y * Screen.height; 
        float z = size.x * Screen.width; 
        float w = size.y * Screen.height;

        transform.localPosition = new Vector3(0, 0, -10);
        panel.clipRange = new Vector4(x, y, z, w);
        delta = transform.localPosition.y + panel.clipRange.y;
    }

    void Update()
    {
        // The sum of clip y and local y is held at delta, with a 0.1 tolerance either way.
        // Example: delta 50 and local y 30 set the clip y to 20.
        if (delta - (panel.clipRange.y + transform.localPosition.y) > 0.1f || delta - (panel.clipRange.y + transform.localPosition.y) < -0.1f)
        {
            print("Reallocated needed");

            float dy = delta - transform.localPosition.y;
            panel.clipRange = new Vector4(panel.clipRange.x, dy, panel.clipRange.z, panel.clipRange.w);
        }
    }
}
