/*
 * Turns InputManager's spread value into camera zoom each frame through
 * CameraHover.UpdateDistanceDelta. A spread also leaves annotation mode unless text is being
 * edited.
 */
using UnityEngine;

public class ZoomController : MonoBehaviour {
	
	float minDist, maxDist, dist;
	
	public float zoomScale = 1.0f;
	private CameraHover hover;
	private ModeManager modeManager;
	private InputManager inputManager;
	private AnnotationManager annotationManager;

	// Use this for initialization
	void Start () {	
		hover = (CameraHover)GetComponent("CameraHover");
		
		modeManager = GameObject.Find("ModeManager").GetComponent<ModeManager>();
		inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
		annotationManager = GameObject.Find("AnnotationManager").GetComponent<AnnotationManager>();
	}
	
	void Update () {
		if (inputManager.GetSpread() != 0 && modeManager.GetMode() == ModeManager.Mode.Annotation){
			if (!annotationManager.IsEditingText()){
				modeManager.SetMode(ModeManager.Mode.Default);
			}			
		}
		// Negated and scaled by frame time, so a positive spread shortens the distance at a rate
		// that does not depend on frame rate.
		hover.UpdateDistanceDelta(-inputManager.GetSpread() * Time.deltaTime);
	}
}
