/*
 * Scrolls the main texture's vertical offset by factor per second, wrapping the offset at 2.
 */
using UnityEngine;

public class SlideTextureOffset : MonoBehaviour
{
    public float factor = 0.5f;
    void Update ()
    {
        float offset = (renderer.material.GetTextureOffset("_MainTex").y + (Time.deltaTime * factor)) % 2.0f;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0.0f, offset));
    }
}
