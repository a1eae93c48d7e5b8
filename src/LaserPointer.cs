/*
 * While pressed, the pointer object follows the mouse or first touch through the UI camera and
 * snaps onto the holder whenever it is within about 0.16 units of it. Clicking the holder moves
 * LaserRing onto it.
 */
using UnityEngine;

public class LaserPointer : MonoBehaviour {

	private bool pressed;
	private Camera uiCamera;
	private bool isPointer;
	private GameObject laserPointerHolder;

	void Start () {

		uiCamera = GameObject.Find("Camera").GetComponent<Camera>();
		// Objects whose name contains Holder act as the holder; all others act as the pointer.
		isPointer = !name.Contains("Holder");
		laserPointerHolder = GameObject.Find("LaserPointerHolder");

	}

    void OnPress(bool isDown) {
        pressed = isDown;
    }

    private void OnClick() {
		if(!isPointer) {
			GameObject.Find("LaserRing").transform.position = transform.position - new Vector3(0, 0, 0.01f);
		}
	}

	
	void Update () {

		if(!pressed)
			return;

		if(isPointer) {
			Vector3 mousePos = Input.mousePosition;
			if(Input.touchCount > 0)
				mousePos = Input.touches[0].position;
				
			transform.position = uiCamera.ScreenToWorldPoint(mousePos);

			if((transform.position - laserPointerHolder.transform.position).sqrMagnitude < 0.025f)
				transform.position = laserPointerHolder.transform.position - new Vector3(0, 0, 0.01f);
		}

	}

	public bool IsPressed() {
		return pressed;
	}
}
