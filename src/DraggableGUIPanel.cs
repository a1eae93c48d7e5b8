/*
 * Slides a UIAnchor panel between primaryPosition and hiddenPosition. A drag picks the direction,
 * and a click toggles it only while the panel rests at either end. Update moves relativeOffset
 * toward the chosen end at speed units per second.
 */
using UnityEngine;

public class DraggableGUIPanel : MonoBehaviour{

	public Vector2 primaryPosition;
	public Vector2 hiddenPosition;

	private float speed = 0.6f;
	
	private UIAnchor anchor;
	private bool hiding;

	private int countTillInit = 2;
	private bool initializedCollider;

	void Start() {
		anchor = gameObject.GetComponent<UIAnchor>();
		anchor.relativeOffset = primaryPosition;
	}

	public void OnDrag(Vector2 delta) {	
		// A drag within 90 degrees of the primary-to-hidden direction hides the panel; any other
		// direction shows it.
		if(Vector2.Angle(hiddenPosition - primaryPosition, delta) < 90) {
			hiding = true;
		}
		else {
			hiding = false;
		}
	}

	public void OnClick() {

		if(hiding && anchor.relativeOffset.Equals(hiddenPosition)) {
			hiding = false;
		}

		if(!hiding && anchor.relativeOffset.Equals(primaryPosition)) {
			hiding = true;
		}

	}
	
	void Update () { 

		// The widget collider is added on the third Update, after two skipped frames.
		if(!initializedCollider) {
			if(countTillInit > 0)
				countTillInit--;
			else {
				NGUITools.AddWidgetCollider(gameObject);
				initializedCollider = true;
			}
		}

		if(hiding && !anchor.relativeOffset.Equals(hiddenPosition)) {
			
			// Snapping when less than one step remains lands exactly on the end, which the exact
			// Equals checks need before movement stops.
			if((hiddenPosition - anchor.relativeOffset).magnitude < ((hiddenPosition - anchor.relativeOffset).normalized*Time.deltaTime*speed).magnitude) {
				anchor.relativeOffset = hiddenPosition;
			}
			else {
				anchor.relativeOffset += (hiddenPosition - anchor.relativeOffset).normalized*Time.deltaTime*speed;
			}

		}


		if(!hiding && !anchor.relativeOffset.Equals(primaryPosition)) {
			
			if((primaryPosition - anchor.relativeOffset).magnitude < ((primaryPosition - anchor.relativeOffset).normalized*Time.deltaTime*speed).magnitude) {
				anchor.relativeOffset = primaryPosition;
			}
			else {
				anchor.relativeOffset += (primaryPosition - anchor.relativeOffset).normalized*Time.deltaTime*speed;
			}

		}

	}
}
