using UnityEngine;

/// <summary>
/// Attaching this script to a camera will sync it to the specified viewport.
/// Keep in mind that this only works if the specified source camera is either
/// orthographic or, if perspective, uses the same focal plane distance. As such,
/// it's recommended to handle all calculations using orthographic cameras.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start ()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Unity viewport rects start at the bottom left, so the bottom-right y is the origin
            // and tl.y - br.y is the height. For example, on an 800x600 screen, tl (100,500) and
            // br (300,200) give (0.125, 0.333, 0.25, 0.5).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
                (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

            // The orthographic size shrinks with the viewport's height share, so fullSize applies
            // when the region spans the whole screen.
            float size = fullSize * rect.height;

            // Assign only on change so unchanged frames skip the setters.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
