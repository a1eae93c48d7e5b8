/*
 * Once at Start, scales the UIAnchor's Y offset by the screen's aspect ratio relative to 1280 by
 * 752.
 */
using UnityEngine;

public class KeepRatioOffset : MonoBehaviour {

	void Start () {

		UIAnchor anchor = gameObject.GetComponent<UIAnchor>();

		if(anchor == null)
			return;

		float screenRatio = 1280f/(anchor.relativeOffset.y*752f);
		float targetWidth = Screen.width/screenRatio;
		anchor.relativeOffset = new Vector2(anchor.relativeOffset.x, (targetWidth/Screen.height));


	}
}
