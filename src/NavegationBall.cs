/*
 * Works as an on-screen joystick for the camera. While it is pressed, the Knob child follows the
 * pointer within a ring around this ball, and the knob's offset drives CameraHover each frame as a
 * rotation or a drag, chosen by IsRotating. Start finds Knob, RotateBtn and DragBtn among the
 * parent's children, inactive ones included, and starts in rotation mode.
 */
using UnityEngine;

public class NavegationBall : MonoBehaviour {

	private ModeManager modeManager;
	private CameraHover hover;
	private bool pressed;
	private GameObject knob;
	private Camera uiCamera;
	private GameObject rotationBtn, dragBtn;

	private bool invertYAxis;

	private float ringRadius = 200; //occupied area where the knob will be positioned
	private float rotateSensitivity = 2, dragSensitivity = 0.08f;

	private bool rotating = true;

	void Start () {

		modeManager = GameObject.Find("ModeManager").GetComponent<ModeManager>();
		hover = (CameraHover)Camera.main.GetComponent("CameraHover");

		Component[] childTransforms = transform.parent.gameObject.GetComponentsInChildren(typeof(Transform), true);
		foreach(Transform child in childTransforms) {

			if(child.gameObject.name == "Knob") {
				knob = child.gameObject;
			}
			else if(child.gameObject.name == "RotateBtn") {
				rotationBtn = child.gameObject;
			}
			else if(child.gameObject.name == "DragBtn") {
				dragBtn = child.gameObject;
			}

		}

		if(knob == null)
			Debug.Log("SA");

		uiCamera = GameObject.Find("Camera").GetComponent<Camera>();

		IsRotating(true);

	}

    void OnPress(bool isDown) {
        pressed = isDown;

		if(!isDown)
			knob.transform.localPosition = transform.localPosition;

    }

	void Update () {

		if(!pressed)
			return;


		// The ring is 90% of half the smaller scale axis: a 200 by 100 ball gives 45, so a pointer
		// 100 pixels right of centre is clamped to 45.
		ringRadius = transform.localScale.x/2;
		if(transform.localScale.y/2 < ringRadius)
			ringRadius = transform.localScale.y/2;

		ringRadius *= 0.9f;


		//Update knob position
		Vector2 pos = (Vector2)Input.mousePosition;
		if(Input.touchCount > 0)
			pos = Input.touches[0].position;

		Vector2 navBallPos = (Vector2)uiCamera.WorldToScreenPoint(transform.position);

		Vector3 knobDeltaPos = pos - navBallPos;
		if(knobDeltaPos.magnitude > ringRadius) {
			knobDeltaPos = knobDeltaPos.normalized*ringRadius;
		}

		knob.transform.localPosition = transform.localPosition + knobDeltaPos;

		// Using the joystick leaves Annotation mode.
		if(modeManager.GetMode() == ModeManager.Mode.Annotation)
			modeManager.SetMode(ModeManager.Mode.Default);

		if(!rotating) {
			
			// Both modes divide by the rotation sensitivity. Dragging scales the offset by 0.08
			// and 10 instead of rotation's 2, so an offset of 45 over 0.02 s gives 0.72 versus
			// 1.8.
			Vector3 delta = knobDeltaPos*Time.deltaTime*dragSensitivity;
			hover.DragCamera(delta.x*10f*(1f/hover.GetRotationSensitivity()), delta.y*10f*(1f/hover.GetRotationSensitivity()));

		}
		else {

			Vector3 delta = knobDeltaPos*Time.deltaTime*rotateSensitivity;

			if(!invertYAxis)
				hover.RotateCamera(delta.x*(1f/hover.GetRotationSensitivity()), delta.y*(1f/hover.GetRotationSensitivity()));
			else
				hover.RotateCamera(delta.x*(1f/hover.GetRotationSensitivity()), -delta.y*(1f/hover.GetRotationSensitivity()));

		}
	}

	public void IsRotating(bool rotation) {

		rotating = rotation;
		// The button for the current mode is shown and the other is hidden.
		if(!rotation) {
			rotationBtn.SetActive(false);
			dragBtn.SetActive(true);
		}
		else {
			rotationBtn.SetActive(true);
			dragBtn.SetActive(false);
		}


	}

	public void InvertYAxis(bool invert) {
		invertYAxis = invert;
	}

	public bool IsPressed() {
		return pressed;
	}
}
