/*
 * Scrolls a menu vertically by moving its localPosition. Initialize disables the UIAnchor and
 * works out the scroll range from the children. Drag steps the menu by a fixed amount per event
 * and sets an inertial velocity. LateUpdate spends that velocity once the mouse or touch is
 * released. Drag initializes the menu on first use.
 */
using UnityEngine;

public class LessonMenuSlider : MonoBehaviour {

	public float dragSpeed = 200;
	private UIAnchor anchor;

	private float lowY;
	private float topY;
	public float viewSize;

	private bool initialized;
	private float overshootMargin = 12;

	private float inertialVelocity;
	private bool wasDragged;
	private float maxOffset;

	private SideMenuManager manager;

	void Start () {
		anchor =(UIAnchor)gameObject.GetComponent("UIAnchor");
	}

	public void Initialize() {

		//Turn off anchor
		anchor.enabled = false;

		topY = transform.localPosition.y;
		
		float botY = 0;

		// Finds the lowest child bottom edge below this transform's origin, using each child's Y
		// scale as its height.
		Component[] children = gameObject.GetComponentsInChildren(typeof(Transform));
		foreach(Transform child in children) {
			if(child == transform)
				continue;

			float yScale = 0;
			yScale = child.localScale.y;

			if(child.localPosition.y - yScale < botY) {
				botY = child.localPosition.y - yScale;
			}
		}

		viewSize = 0;
		Component[] children2 = gameObject.GetComponentsInChildren(typeof(Transform));
		foreach(Transform child in children2) {

			if(child.gameObject.name.Contains("HierarchyMenuBackground")) {
				viewSize = child.localScale.y;
			}
		}

		// For example, topY 100, children reaching 500 below and viewSize 300 give lowY -112, so
		// the menu moves between 100 and topY + (topY - lowY) = 312.
		lowY = topY + botY + viewSize - overshootMargin;

		// Content shorter than the view leaves no scroll range.
		if(lowY > topY)
			lowY = topY; 

		initialized = true;

		Vector3 lessonPos = gameObject.transform.localPosition;
		lessonPos.y = topY;
		gameObject.transform.localPosition = lessonPos;

	}

	void LateUpdate() {

		if(!initialized)	
			return;

		if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
		
			if(Input.GetMouseButton(0))
				return;

		}
		else {

			if(Input.touchCount > 0)
				return;

		}

		// The frame right after a drag only clears the flag. From the next frame the velocity is
		// added each frame and decays by 0.75, stopping below 0.1 or outside the range, so 3.2
		// lasts thirteen frames.
		if(!wasDragged) {

			Vector3 inert = new Vector3(0, inertialVelocity, 0);
			gameObject.transform.localPosition += inert;
			inertialVelocity *= 0.75f;
			if(Mathf.Abs(inertialVelocity) < 0.1f || ((gameObject.transform.localPosition.y - maxOffset < topY) || (gameObject.transform.localPosition.y + maxOffset > topY + (topY - lowY)))) {
				inertialVelocity = 0;
			}

		}
		else {
			wasDragged = false;
		}

	}
	
	public void Drag(Vector2 delta) {

		if(!initialized)
			Initialize();

		inertialVelocity = 0;

		// Only the sign of delta.y matters: each drag event moves the menu by dragSpeed times
		// deltaTime, raising localPosition.y when delta.y is positive.
		if(delta.y > 0) {
			gameObject.transform.localPosition -= Vector3.down*dragSpeed*Time.deltaTime;
		}
		else {
			gameObject.transform.localPosition += Vector3.down*dragSpeed*Time.deltaTime;
		}


		if(gameObject.transform.localPosition.y + maxOffset < topY || gameObject.transform.localPosition.y - maxOffset > topY + (topY - lowY)) {

			Vector3 position = gameObject.transform.localPosition;

			if(gameObject.transform.localPosition.y < topY) {
				position.y = topY - maxOffset;
			}
			else {
				position.y = topY + (topY - lowY) + maxOffset;
			}

			gameObject.transform.localPosition = position;
		}
		else {
			// At speed 200 and 0.016 s this gives 3.2, inside the clamp of 10.
			inertialVelocity = Mathf.Clamp(dragSpeed*Time.deltaTime*((delta.y > 0) ? 1 : -1), -10, 10);
		}

		wasDragged = true;
	}

	
}
