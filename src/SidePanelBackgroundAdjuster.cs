/*
 * Computes the background's relative height and vertical anchor offset from the current screen
 * size, only once, so both Unity's Awake and SidePanelAdjuster's earlier call to Init can run it
 * without doing the work twice.
 */
using UnityEngine;

public class SidePanelBackgroundAdjuster : MonoBehaviour {
    float yProportionInIdealRes = 0.2952f;
    float topBarYProportionInIdealRes = 0.06915f;

    bool initialized = false;

    private void Awake()
    {
        if (initialized)
        {
            return;
        }

        initialized = true;

        // Algebraically, yOfPanel = Screen.width * yProportionInIdealRes * 752 / 1280 in pixels;
        // panelProportion is the share of the screen height left once that is taken away.
        float heightOfPixel = 1280 / (yProportionInIdealRes * 752); // 752 = Reference height of the canvas
        float yOfPanel = Screen.width / heightOfPixel;
        float panelProportion = 1 - yOfPanel / Screen.height;

        gameObject.GetComponent<UIStretch>().relativeSize = new Vector2(gameObject.GetComponent<UIStretch>().relativeSize.x, panelProportion);

        float heightOfTopMenuBarPixel = 1280 / (topBarYProportionInIdealRes * 752);
        float yOfTopMenuBar = Screen.width / heightOfTopMenuBarPixel;
        float proportionOfTopMenuBar = yOfTopMenuBar / Screen.height;

        // Starting from 0.5, the offset subtracts the top bar's share of the height and half of
        // the panel's share.
        float yPosition = 0.5f - proportionOfTopMenuBar - panelProportion / 2;
        gameObject.GetComponent<UIAnchor>().relativeOffset = new Vector2(gameObject.GetComponent<UIAnchor>().relativeOffset.x, yPosition);
    }

    public void Init()
    {
        Awake();
    }
}
