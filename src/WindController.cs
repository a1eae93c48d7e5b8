/*
 * Same drag-to-heading input as BoatController: while pressed, the pointer's direction from this
 * widget sets angle, clockwise from screen up in the range 0–360. The angle is sent to
 * manager.SetWindAngle and shown by rotating arrow. BoatBehaviour and Wind read angle every frame
 * to draw the wind arrow.
 */
using UnityEngine;
using System.Collections;

public class WindController : MonoBehaviour {

	VetorialUniqueManager manager;

	bool pressed;
	
	GameObject knob;
	Camera uiCamera;
	GameObject rotationBtn;
	GameObject dragBtn;
	
	public float angle;
	
	public GameObject arrow;
	
	float ringRadius = 0.2f;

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
		
		// Right half: the angle to up. Left half: 180 plus the angle to down. Example: a pointer
		// straight down gives 180 + 0 = 180.
		if(result.x > 0) {
			angle = Vector3.Angle(result, Vector3.up);
		} else {
			angle = 180 + Vector3.Angle(result, -Vector3.up);
		}
		
		manager.SetWindAngle(angle);
		result *= ringRadius;

		arrow.transform.position = this.transform.position;

		// The Z rotation is negated because angle is clockwise while a positive Z rotation turns
		// counterclockwise.
		arrow.transform.eulerAngles = new Vector3(0, 0, -angle);
	}
}
