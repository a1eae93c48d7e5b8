using UnityEngine;

/// <summary>
/// Corrects the stretch height so the widget keeps the shape it had on a 1280x752 layout at any
/// screen size.
/// </summary>
public class KeepAspectRatio : MonoBehaviour {

	bool initialized;

	void Awake () {
		
		// The guard lets Init run early without a later Awake applying the correction twice.
		if(initialized)
			return; //Already initialized
		
		initialized = true;
		UIStretch stretch = gameObject.GetComponent<UIStretch>();

		if(stretch == null) //Not stretched
			return;

		float screenRatio = stretch.relativeSize.x * 1280f/(stretch.relativeSize.y*752f);
		float targetWidth = stretch.relativeSize.x * Screen.width;
		float targetHeight = targetWidth / screenRatio;
		stretch.relativeSize = new Vector2(stretch.relativeSize.x, targetHeight/Screen.height);
	}

	//If for some reason needs to be initialized before Start, this method initializes the script immediatly
	public void Init() {
		Awake();
	}
}
