/*
 * Turns mouse, touch and the Vertical axis into per-frame drag and pinch values read through the
 * getters. Update overwrites mouseDrag, spread and dragging each frame for the current input.
 * GetDrag and GetSpread scale by 1280 / Screen.width, so a 10-pixel move on a 640-wide screen
 * reads as 20.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {
	private Vector2 mousePosition;
	private Vector2 mouseDrag = Vector2.zero;
	private float pinchDistance;
	private float spread = 0;
	private bool dragging = false;
	private float touchCount = 0;
	/// <summary>
	/// Seconds during which non-dragging drags are suppressed after a pinch or three-finger
	/// gesture.
	/// </summary>
	private float ignoreRotationFor = -1;

	private void Update() {
		if (Input.touchCount == 0 && !Input.GetMouseButton(0) && !Input.GetMouseButton(1) && Input.GetAxis("Vertical") == 0) {
			// (-1, -1) marks no previous position, so the first frame of a press gives zero drag.
			mousePosition = new Vector2(-1, -1);
			mouseDrag = Vector2.zero;
			spread = 0;
			dragging = false;
			touchCount = 0;
			return;
		}
		
		if (Input.touchCount == 1 || (Input.GetMouseButton(0) && Input.touchCount == 0)) {
			if (mousePosition.x == -1 && mousePosition.y == -1) {
				mouseDrag = Vector2.zero;
			} else {
				mouseDrag = (Vector2) Input.mousePosition - mousePosition;
			}
			mousePosition = (Vector2) Input.mousePosition;
			spread = 0;
			dragging = false;
		}
		if (Input.touchCount == 2) {
			float dist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			mousePosition = (Vector2) Input.mousePosition;
			mouseDrag = Vector2.zero;
			spread = dist - pinchDistance;
			pinchDistance = dist;
			dragging = false;
			// Zero spread on the first two-finger frame, since pinchDistance is stale.
			if (touchCount != 2) {
				spread = 0;
			}
			ignoreRotationFor = 0.2f;
		}

		if (Input.GetAxis("Vertical") != 0) {
			mousePosition = (Vector2) Input.mousePosition;
			mouseDrag = Vector2.zero;
			spread = Input.GetAxis("Vertical")*4;
			dragging = false;
		}
		
		if (Input.touchCount == 3 || (Input.GetMouseButton(1) && Input.touchCount == 0)) {
			if (mousePosition.x == -1 && mousePosition.y == -1) {
				mouseDrag = Vector2.zero;
			} else {
				mouseDrag = (Vector2) Input.mousePosition - mousePosition;
			}
			mousePosition = (Vector2) Input.mousePosition;
			// The first frame of a rotation drag reports no movement.
			if (!dragging) {
				mouseDrag = Vector2.zero;
			}
			spread = 0;
			dragging = true;
			ignoreRotationFor = 0.2f;
		}
		if (ignoreRotationFor >= 0) {
			ignoreRotationFor -= Time.deltaTime;
		}
		touchCount = Input.touchCount;
	}

	public Vector2 GetDrag() {
		if (ignoreRotationFor > 0 && !dragging) {
			return Vector2.zero;
		}
		return mouseDrag*1280/Screen.width;
	}
	
	public bool IsDragging() {
		return dragging;
	}

	public float GetSpread() {
		return spread*1280/Screen.width;
	}
}
