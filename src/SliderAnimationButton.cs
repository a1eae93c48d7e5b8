using UnityEngine;

/// <summary>
/// The thumb of the animation slider; it tells whether the user is holding it.
/// </summary>
public class SliderAnimationButton : MonoBehaviour
{
    private bool pressed = false;

    void OnPress(bool isPressed)
    {
        pressed = isPressed;
    }

    public bool IsPressed()
    {
        return pressed;
    }
}
