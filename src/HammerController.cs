/*
 * Reads the launch angle from a press-and-drag on this widget. While pressed, the pointer's
 * direction from the widget's screen position sets angle, clamped to 0–90 degrees, and arrow is
 * rotated to match. HammerBehaviour reads angle when the hammer leaves the hand.
 */
using UnityEngine;
using System.Collections;

public class HammerController : MonoBehaviour {
	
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
		uiCamera = GameObject.Find("Camera").GetComponent<Camera>();
		
		setLine();
		StartCoroutine(FixArrowPos());
	}
	
	IEnumerator FixArrowPos() {
		yield return new WaitForEndOfFrame();
		arrow.transform.position = this.transform.position;		
	}
	public float force = 0.4f;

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
			mousePos = Input.touches[0].position;
		}
		
		Vector2 screenPoint = (Vector2)uiCamera.WorldToScreenPoint(this.transform.position);
		
		Vector3 result = mousePos - screenPoint;
		
		result.Normalize();
		
		
		// Only pointers above the widget change angle; below it, the last value is kept before the
		// clamp. Example: a pointer straight up gives 90.
		if(result.y > 0) {
			angle = Vector3.Angle(result, -Vector3.left);
		} 		
		angle = Mathf.Clamp(angle, 0, 90);
		result *= ringRadius;
		
		arrow.transform.position = this.transform.position;
		
		arrow.transform.eulerAngles = new Vector3(0, 0, angle - 90);
	}
}
