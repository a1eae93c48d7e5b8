/*
 * Fades the listed widgets by the vertical position of positionReference. Start turns four
 * percentages of screen height into world Y thresholds through the UI camera. Update maps the
 * reference's Y to an alpha: 0 outside the outer thresholds, 1 between the inner ones, and a
 * linear ramp between each inner and outer pair.
 */
using UnityEngine;

public class FadeButtonOnScroll : MonoBehaviour {

	public GameObject positionReference;


	public float topOut = -100;
	public float topIn = 50;
	public float bottomIn = 100;
	public float bottomOut = 200;
	private float topOutY, topInY, bottomInY, bottomOutY;

	private Camera uiCamera;

	public UIWidget[] fadingObjects;

	void Start () { 
	
		uiCamera = GameObject.Find("Camera").GetComponent<Camera>();

		// The Y is negated, so higher percentages give lower thresholds, and the branches below
		// expect topOutY above topInY above bottomInY above bottomOutY.
		topOutY = -uiCamera.ScreenToWorldPoint(new Vector3(0, Screen.height*topOut/100, 1)).y;
		topInY = -uiCamera.ScreenToWorldPoint(new Vector3(0, Screen.height*topIn/100, 1)).y;
		bottomInY = -uiCamera.ScreenToWorldPoint(new Vector3(0, Screen.height*bottomIn/100, 1)).y;
		bottomOutY = -uiCamera.ScreenToWorldPoint(new Vector3(0, Screen.height*bottomOut/100, 1)).y;

	}
	

	void Update () {

		if(positionReference == null) {
			return;
		}

		// A Y exactly equal to a threshold fails every strict comparison and falls to the last
		// branch, giving 0.
		if(positionReference.transform.position.y > topOutY) {
			SetAlphas(0);
		}
		else if(positionReference.transform.position.y < topOutY && positionReference.transform.position.y > topInY) {
			// This ramps from 0 at topOutY to 1 at topInY; with thresholds 2 and 1, a Y of 1.5
			// gives 0.5.
			SetAlphas((topOutY - positionReference.transform.position.y)/(topOutY - topInY));
		}
		else if(positionReference.transform.position.y < topInY && positionReference.transform.position.y > bottomInY) {
			SetAlphas(1);
		}
		else if(positionReference.transform.position.y < bottomInY && positionReference.transform.position.y > bottomOutY) {
			SetAlphas(1 - (bottomInY - positionReference.transform.position.y)/(bottomInY - bottomOutY));
		}
		else {
			SetAlphas(0);
		}

	}

	//Lazy way! set alphas of object AND disable & enable the colider (if exist)!!
	private void SetAlphas(float alpha) {

		foreach(UIWidget widget in fadingObjects) {

			widget.alpha = alpha;

			// Only an alpha of exactly 0 disables the collider, so partly faded widgets stay
			// clickable.
			if(alpha == 0) { //disable the colider
				if(widget.gameObject.GetComponent<BoxCollider>() != null) 
					widget.gameObject.GetComponent<BoxCollider>().enabled = false;
			}
			else { //enable the colider
				if(widget.gameObject.GetComponent<BoxCollider>() != null) 
					widget.gameObject.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}
}
