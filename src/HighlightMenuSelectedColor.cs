/*
 * Each frame, marks the highlight colour chosen in SelectManager. It sets this widget's colour and
 * moves its anchor to a fixed offset for that colour name, using yellow for unknown names. It then
 * rescales the offset's Y for the screen's aspect ratio.
 */
using UnityEngine;

public class HighlightMenuSelectedColor : MonoBehaviour{

	

	private SelectManager manager;
	private UIWidget widget;
	private UIAnchor anchor;

	void Awake () {
		manager = GameObject.Find("SelectManager").GetComponent<SelectManager>();
		widget = gameObject.GetComponent<UIWidget>();
		anchor = gameObject.GetComponent<UIAnchor>();
		
	}

	void Update () {

		// The offset table is reapplied every frame before the rescale below, so the rescale never
		// compounds across frames.
		string hColor = manager.GetHighlightColor();
		if(hColor == "yellow") {
			anchor.relativeOffset = new Vector2(0.457f, 0.107f);
			widget.color = Color.yellow;
		}
		else if(hColor == "blue") {
			anchor.relativeOffset = new Vector2(0.265f, 0.142f);
			widget.color = Color.blue;
		}
		else if(hColor == "green") {
			anchor.relativeOffset = new Vector2(0.361f, 0.142f);
			widget.color = Color.green;
		}
		else if(hColor == "red") {
			anchor.relativeOffset = new Vector2(0.313f, 0.142f);
			widget.color = Color.red;
		}
		else if(hColor == "orange") {
			anchor.relativeOffset = new Vector2(0.457f, 0.142f);
			widget.color = new Color(1, 0.6f, 0);
		}
		else if(hColor == "purple") {
			anchor.relativeOffset = new Vector2(0.265f, 0.107f);
			widget.color = new Color(1, 0, 1);
		}
		else if(hColor == "lightBlue") {
			anchor.relativeOffset = new Vector2(0.361f, 0.107f);
			widget.color = new Color(0.5f, 0.5f, 1);
		}
		else if(hColor == "lightGreen") {
			anchor.relativeOffset = new Vector2(0.409f, 0.107f);
			widget.color = new Color(0.45f, 1, 0.45f);
		}
		else if(hColor == "pink") {
			anchor.relativeOffset = new Vector2(0.409f, 0.142f);
			widget.color = new Color(1, 0.5f, 0.5f);
		}
		else if(hColor == "brown") {
			anchor.relativeOffset = new Vector2(0.313f, 0.107f);
			widget.color = new Color(0.77f, 0.43f, 0.16f);
		}
		else { //Yellow
			anchor.relativeOffset = new Vector2(0.457f, 0.107f);
			widget.color = Color.yellow;
		}

		// This reduces to y times (Screen.width/Screen.height) divided by (1280/752). On a 1920 by
		// 1080 screen 0.142 becomes about 0.148, and on 1280 by 752 it stays 0.142.
		float screenRatio = 1280f/(anchor.relativeOffset.y*752f);
		float targetWidth = Screen.width/screenRatio;
		anchor.relativeOffset = new Vector2(anchor.relativeOffset.x, (targetWidth/Screen.height));


	}
}
