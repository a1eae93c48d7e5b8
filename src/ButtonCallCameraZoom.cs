/*
 * Zooms the main camera through CameraHover, either continuously while a zoom button is held or by
 * the amount of a drag. Any zoom input first switches Annotation mode back to Default.
 */
using UnityEngine;

public class ButtonCallCameraZoom : MonoBehaviour 
{
	private ModeManager modeManager;
	private CameraHover hover;
	private bool pressed = false;
	/// <summary>
	/// Distance change per second while a button is held. ZoomUpBtn passes it as a negative delta
	/// and ZoomDownBtn as a positive one.
	/// </summary>
	private float incrementSize = 3.5f;

	void Start()	
	{
		modeManager = GameObject.Find("ModeManager").GetComponent<ModeManager>();
		hover = (CameraHover)Camera.main.GetComponent("CameraHover");
	}
	
	/// <summary>
	/// The UI reports press and release here; Update then applies the zoom on every frame while
	/// this is true.
	/// </summary>
	void OnPress(bool isDown) 
	{
		pressed = isDown;
	} 
	
	public bool IsPressed()
	{
		return pressed;
	}
	
	void Update()
	{
		if(pressed)
		{
			if(gameObject.name == "ZoomUpBtn")
			{
				if(modeManager.GetMode() == ModeManager.Mode.Annotation)
				{
					modeManager.SetMode(ModeManager.Mode.Default);
				}
				// Multiplied by deltaTime so the zoom rate does not depend on frame rate. At 60
				// fps each frame changes the distance by about 0.058.
				hover.UpdateDistanceDelta(-incrementSize * Time.deltaTime);
			}
			else if(gameObject.name == "ZoomDownBtn")
			{
				if(modeManager.GetMode() == ModeManager.Mode.Annotation)
				{
					modeManager.SetMode(ModeManager.Mode.Default);
				}
				hover.UpdateDistanceDelta(incrementSize * Time.deltaTime);
			}
		}
	}
	
	void OnDrag(Vector2 delta)
	{
		if(modeManager.GetMode() == ModeManager.Mode.Annotation)
		{
			modeManager.SetMode(ModeManager.Mode.Default);
		}
		// A positive x drag zooms in the same direction as ZoomUpBtn. The amount scales with both
		// the pixel delta and the frame time.
		hover.UpdateDistanceDelta(-incrementSize * Time.deltaTime * delta.x);
	}
}
