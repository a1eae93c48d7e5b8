/*
 * Turns a press-and-drag on this widget into a heading. While pressed, each frame the pointer's
 * direction from the widget's screen position becomes angle, measured clockwise from screen up in
 * the range 0–360. The angle is sent to manager.SetBoatAngle and shown by rotating arrow. Start
 * sets one angle at once and re-pins the arrow at the end of the first frame.
 */
using UnityEngine;
using System.Collections;

public class BoatController : MonoBehaviour {

	bool pressed;

	GameObject knob;
	Camera uiCamera;
	GameObject rotationBtn;
	GameObject dragBtn;

	public float angle;

	public GameObject arrow;

	float ringRadius = 0.2f;
	VetorialUniqueManager manager;

	// Use this for initialization
	void Start () {
		manager = GameObject.Find("UniqueLessonManager").GetComponent<VetorialUniqueManager>();
		uiCamera = GameObject.Find("Camera").GetComponent<Camera>();

		setLine();
		StartCoroutine(FixArrowPos());
	}
	
	IEnumerator FixArrowPos() {
		yield return new WaitForEndOfFrame();
		arrow.transform.position = this.transform.position;		
	}

	/// <summary>
	/// True on press and false on release; between the two, Update keeps re-reading the pointer.
	/// </summary>
	void OnPress (bool isDown)
	{
		pressed = isDown;
	}
	void Update () {
		arrow.transform.position = this.transform.position;
		
		if (!pressed)
		{
			return;
		}
		
		setLine();
	}

	public bool IsPressed() {
		return pressed;
	}
	
	void setLine(){
		Vector2 mousePos = Input.mousePosition;
		
		if(Input.touchCount > 0)
		{
			// When any touch is down, the first touch replaces the mouse position.
			mousePos = Input.touches[0].position;
		}
		
		Vector2 screenPoint = (Vector2)uiCamera.WorldToScreenPoint(this.transform.position);
		
		Vector3 result = mousePos - screenPoint;
		
		result.Normalize();


		// Right half: the angle to up, 0–180. Left half: 180 plus the angle to down. Example: a
		// pointer straight left gives 180 + 90 = 270.
		if(result.x > 0) {
			angle = Vector3.Angle(result, Vector3.up);
		} else {
			angle = 180 + Vector3.Angle(result, -Vector3.up);
		}
		
		manager.SetBoatAngle(angle);
		result *= ringRadius;

		arrow.transform.position = this.transform.position;

		// The Z rotation is negated because angle is clockwise while a positive Z rotation turns
		// counterclockwise.
		arrow.transform.eulerAngles = new Vector3(0, 0, -angle);
	}
}
