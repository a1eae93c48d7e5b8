/*
 * Manages a hammer launch scene whose slider sets launch speed. Update counts frames and, on the
 * third, starts AdjustEverything once; after the end of that frame it sizes the slider and its
 * collider from the Background child's relative size and the screen size, resets the slider to 0,
 * and hides the hammer UI. Any step selection shows the UI again, and lesson 0 part 0 step 0
 * attaches the camera target to the hammer. Launch, JustRotate and SliderValueChange forward UI
 * events to the HammerBehaviour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class movimento_obliquoUniqueManager : UniqueLessonManager {
	public GameObject target;
	public GameObject hammerUI;
	public HammerBehaviour hammer;
	public UISlider hammerSlider;
	public Material[] materials;
	public Material axisMaterial;
	private int initCounter = 0;
	private bool initialized = false;

	public float ballisticAngle = -30;

	void Update(){
		if(initialized == false) {
			initCounter ++;
			if(initCounter > 2){
				StartCoroutine(AdjustEverything());
				initialized = true;
			}
		}
	}

	IEnumerator AdjustEverything(){
		yield return new WaitForEndOfFrame();
		// The Background offset is added to the slider's position, and the width becomes
		// relativeSize.x times Screen.width, so 0.5 on a 1920-wide screen gives 960 with the
		// collider centred at 480, starting at the slider origin.
		foreach(var t in hammerSlider.gameObject.GetComponentsInChildren(typeof(Transform))){
			if(((Transform)t).gameObject.name == "Background") {
				hammerSlider.gameObject.transform.localPosition += ((Transform)t).localPosition;
				Vector2 stretch = ((Transform)t).gameObject.GetComponent<UIStretch>().relativeSize;
				hammerSlider.gameObject.GetComponent<UISlider>().fullSize = new Vector2(stretch.x * Screen.width, stretch.y * Screen.height);
				hammerSlider.gameObject.GetComponent<UISlider>().sliderValue = 0.0f;
				hammerSlider.gameObject.GetComponent<BoxCollider>().size = new Vector3(stretch.x * Screen.width, 1, 1);
				hammerSlider.gameObject.GetComponent<BoxCollider>().center = new Vector3(stretch.x * Screen.width * 0.5f, 0, 0);
			}
			if(((Transform)t).gameObject.name == "HammerSliderThumb") {
				((Transform)t).gameObject.transform.localPosition = Vector3.zero;
			}
		}
		hammerUI.SetActive(false);
	}

	public override void ObjectWasSelected (SelectableObject obj) {
	}

	public override void StepWasSelected (int lesson, int part, int step) {
		hammerUI.SetActive(true);
		if(lesson == 0 && part == 0 && step == 0) {
			target.transform.position = hammer.dasHammer.transform.position;
			target.transform.parent = hammer.dasHammer.transform;
			// Rotate is relative, so selecting this step again adds another 90 degrees of yaw to
			// the target.
			target.transform.Rotate(new Vector3(0,90,0));
		}
	}

	public override void ExecuteUniqueAction(string name){
	}

	public override void CrossSectionHasChanged (SelectableObject obj, bool showing) {
	}

	public void Launch(){
		hammer.LaunchHammer();
	}

	public void JustRotate(){
		hammer.StartToRotate(1);
	}

	public void SliderValueChange(){
		// Halves the slider value, so 1 gives an initial velocity of 0.5 and 0.4 gives 0.2.
		hammer.initialVelocity = hammerSlider.sliderValue * 0.5f;
	}
}
