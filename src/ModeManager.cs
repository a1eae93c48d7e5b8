/*
 * Keeps the app's single current interaction mode and switches the bottom and config menus, button
 * sprites and annotation drawing as modes are entered and left. Other components query it to
 * decide whether camera input is locked or ignored. Each frame it counts down the help message,
 * sets up the config sliders once a few frames after the config menu first opens, and applies a
 * deferred mode change once the camera tween has finished. It also captures screenshots and
 * applies config menu values to the camera, crosshair and navigation ball.
 */
using UnityEngine;
using System.Collections;

public class ModeManager : MonoBehaviour
{
	public enum Mode
	{
		Default,
		Config,
		Highlight,
		Annotation,
		Capture
	};

	private AnnotationManager annotationManager;
	private CameraHover cameraHover;
	private SideMenuManager sideMenuManager;
	private SaveManager saveManager;
	/// <summary>
	/// Only one mode is active at a time; Default means no tool or menu is open.
	/// </summary>
	private Mode mode;
	private GameObject bottomMenu;
	private UISprite captureBtn, highlightBtn;
	private GameObject highlightMenu, captureMenu;
	private GameObject configMenu;
    /// <summary>
    /// Counts frames spent in Config mode; it is only ever incremented, so slider setup runs once,
    /// on the third Config frame after startup.
    /// </summary>
    private int sliderInitCount;
	private UISprite configBtn;
	private UILabel helpMessage;
	private GameObject helpMessageBox;
	/// <summary>
	/// Seconds a help message stays visible at timeScale 1; the config slider overwrites it with 5
	/// times its value.
	/// </summary>
	private float defaultMessageTime = 3.0f;
    /// <summary>
    /// Help box heights indexed by the message's line count minus one; seven entries cover one to
    /// seven lines.
    /// </summary>
    private float[] boxSizes = new float[] { 0.07f, 0.1f, 0.13f, 0.17f, 0.2f, 0.23f, 0.26f};
	private float helpMessageDisplayTime;
	private LaserPointer laserPointer;
    private SliderAnimationButton animSliderKnob;
	private NavegationBall navBall;
    private ButtonCallCameraZoom zoomSlider;

	/// <summary>
	/// Set by WaitTransitionAndGoToMode; Update applies modeToBe once the camera tween time reaches
	/// zero.
	/// </summary>
	private bool waitingForCameraTween = false;
	private Mode modeToBe;

	private UniqueLessonManager unique;

	private void Awake()
	{
		annotationManager = GameObject.Find("AnnotationManager").GetComponent<AnnotationManager>();
		sideMenuManager = GameObject.Find("SideMenuManager").GetComponent<SideMenuManager>();
		saveManager = GameObject.Find("SaveManager").GetComponent<SaveManager>();
		cameraHover = Camera.mainCamera.GetComponent<CameraHover>();

		mode = Mode.Default;

		bottomMenu = GameObject.Find("BottomMenu");
		Transform[] transforms = bottomMenu.GetComponentsInChildren(typeof(Transform)) as Transform[];
		foreach (Transform t in transforms)
		{
			if (t.gameObject.name == "HighlightBtn")
			{
				highlightBtn = t.gameObject.GetComponent<UISprite>();
			}
			else if (t.gameObject.name == "CaptureBtn")
			{
				captureBtn = t.gameObject.GetComponent<UISprite>();
			}
		}

		unique = GameObject.Find("UniqueLessonManager").GetComponent<UniqueLessonManager>();

		// The true flag includes inactive children, so ConfigMenu is found whether or not it is
		// active.
		Transform[] uiTransforms = GameObject.Find("UI Root (2D)").GetComponentsInChildren(typeof(Transform), true) as Transform[];
		foreach (Transform t in uiTransforms)
		{
			if (t.gameObject.name == "ConfigMenu")
			{
				configMenu = t.gameObject;
			}
		}
		UISprite[] configSprites = configMenu.GetComponentsInChildren<UISprite>(true);
		foreach (UISprite t in configSprites)
		{
			if (t.gameObject.name == "ConfigWindowBackground")
			{
				if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese) //language state used to set language of config menu
				{
					t.spriteName = "ConfigWindowPT";
				}
				else
				{
					t.spriteName = "ConfigWindow_eng";
				}
			}
		}

		configBtn = GameObject.Find("ConfigBtn").GetComponent<UISprite>();
		configMenu.SetActive(false);
		// Config menu controls send their events to this object; inactive children are included
		// because the menu was just deactivated.
		transforms = configMenu.GetComponentsInChildren(typeof(Transform), true) as Transform[];
		foreach (Transform t in transforms)
		{
			if (t.gameObject.GetComponent<UISlider>() != null)
			{
				t.gameObject.GetComponent<UISlider>().eventReceiver = gameObject;
			}
			if (t.gameObject.GetComponent<UICheckbox>() != null)
			{
				t.gameObject.GetComponent<UICheckbox>().eventReceiver = gameObject;
			}
		}

		// GameObject.Find only finds active objects, so each menu is looked up before it is
		// deactivated.
		highlightMenu = GameObject.Find("HighlightMenu");
		highlightMenu.SetActive(false);
		captureMenu = GameObject.Find("CaptureMenu");
		captureMenu.SetActive(false);
		helpMessage = GameObject.Find("HelpMessage").GetComponent<UILabel>();
		helpMessageBox = GameObject.Find("HelpMessageBox");
		helpMessage.text = string.Empty;
		helpMessageBox.SetActive(false);
		laserPointer = GameObject.Find("LaserRing").GetComponent<LaserPointer>();
        animSliderKnob = GameObject.Find("AnimSliderThumb").GetComponent<SliderAnimationButton>();
		navBall = GameObject.Find("NavegationBallBackController").GetComponent<NavegationBall>();
        zoomSlider = GameObject.Find("ZoomSlider").GetComponent<ButtonCallCameraZoom>();
	}

	public Mode GetMode()
	{
		return mode;
	}

	/// <summary>
	/// Calling with the current mode toggles back to Default. For example, from Capture,
	/// SetMode(Capture) makes mode Default; oldMode is Capture, so the capture menu closes and the
	/// else branch that would reopen it is skipped. From Config to Highlight, the config menu
	/// closes and the highlight menu opens.
	/// </summary>
	public void SetMode(Mode newMode)
	{
		Mode oldMode = mode;

		if (mode == newMode)
			mode = Mode.Default;
		else
			mode = newMode;

		if (oldMode == Mode.Annotation)
		{
			annotationManager.StopDrawing();
		}
		else if (newMode == Mode.Annotation)
		{
			annotationManager.StartDrawing();
		}

		if (oldMode == Mode.Config)
		{
			configMenu.SetActive(false);
			configBtn.spriteName = "ConfigBtnUp";
		}
		else if (newMode == Mode.Config)
		{
			// Side menus are hidden so they don't overlap the config window.
			sideMenuManager.HideMenus();
			configMenu.SetActive(true);
			configBtn.spriteName = "ConfigBtnDown";
		}

		if (oldMode == Mode.Capture)
		{
			captureMenu.SetActive(false);
			captureBtn.spriteName = "CameraBtnUp";
		}
		else if (newMode == Mode.Capture)
		{
			captureMenu.SetActive(true);
			captureBtn.spriteName = "CameraBtnDown";
			// The file list is refreshed each time the capture menu opens.
			saveManager.UpdateFileList();
		}

		if (oldMode == Mode.Highlight)
		{
			highlightMenu.SetActive(false);
			highlightBtn.spriteName = "HighlightBtnUp";
		}
		else if (newMode == Mode.Highlight)
		{
			highlightMenu.SetActive(true);
			highlightBtn.spriteName = "HighlightBtnDown";
		}
	}

	public bool IsCameraLocked()
	{
		// Annotation mode and a pressed laser pointer both lock the camera.
		if (mode == Mode.Annotation || laserPointer.IsPressed())
			return true;
		return false;
	}

    public bool IgnoreCameraMoveInput()
    {
        if (navBall.IsPressed() || animSliderKnob.IsPressed() || unique.ShouldLockCameraInput() || zoomSlider.IsPressed()) //if pressed or busy ignore "camera move" moves
            return true;
        return false;
    }

	public void Update()
	{
		// Once the timer runs out, the message is cleared and the box hidden on every following
		// frame.
		if (helpMessageDisplayTime > 0f)
		{
			helpMessageDisplayTime -= Time.deltaTime;
		}
		else
		{
			helpMessage.text = string.Empty;
			helpMessageBox.SetActive(false);
		}

		// the sliders don't always get their value correctly right away, so they are set up a few frames after the menu opens
        if (mode == Mode.Config)
        {
			if (sliderInitCount < 2)
			{
				sliderInitCount++;
			}
            else
            {
				// set up sliders
				if (sliderInitCount == 2)
				{
					sliderInitCount++;
					Transform[] transforms = configMenu.GetComponentsInChildren(typeof(Transform), true) as Transform[];
					foreach (Transform t in transforms)
					{
						if (t.gameObject.name == "SupportMessageTimeSlider")
							SetUpSlider(t.gameObject, 0.6f);
						if (t.gameObject.name == "CameraSensitivitySlider")
							SetUpSlider(t.gameObject, 0.5f);
					}
				}
			}
        }

		if (waitingForCameraTween)
		{
			if (cameraHover.GetTweenTime() <= 0f)
			{
				waitingForCameraTween = false;
				// SetMode toggles, so if modeToBe equals the current mode the result is Default.
				SetMode(modeToBe);
			}
		}
	}

	private Plane GetGlass()
	{
		// Plane one unit in front of the camera named "Camera", facing back toward it.
		Camera camera = GameObject.Find("Camera").GetComponent<Camera>();
		Vector3 point = camera.transform.position + camera.transform.forward;
		Vector3 normal = camera.transform.forward * -1;

		return new Plane(normal, point);
	}

	/// <summary>
	/// Projects the first touch on mobile, or the mouse elsewhere, onto the glass plane; gives
	/// Vector3.zero when there is no touch or the ray misses.
	/// </summary>
	public Vector3 GetPointInGlass()
	{
		Camera camera = GameObject.Find("Camera").GetComponent<Camera>();
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if (Input.touchCount > 0)
			{
				Touch t = Input.GetTouch(0);
				// Generate a ray for our touch's position
				Ray ray = camera.ScreenPointToRay(new Vector3(t.position.x, t.position.y, 0));
				float distance;
				
				// If our plane is intersected by our ray
				if (GetGlass().Raycast(ray, out distance))
				{
					// Return the point where the ray hits the plane
					return ray.GetPoint(distance);
				}
			}

		}
		else
		{
			Ray ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			float distance;
			if (GetGlass().Raycast(ray, out distance))
			{
				return ray.GetPoint(distance);
			}
		}
		return Vector3.zero;
	}

	public void TakeScreenshot()
	{
		// Closes any open menu first, so the captured frame has no menu in it.
		SetMode(Mode.Default);
		StartCoroutine(ActualScreenshot());
	}

	private IEnumerator ActualScreenshot()
	{
		// ReadPixels must run after rendering finishes, hence waiting for the end of the frame.
		yield return new WaitForEndOfFrame();
		Texture2D texture = new Texture2D(Screen.width, Screen.height,TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply();

		byte[] bytes = texture.EncodeToPNG();
		Destroy(texture);

		// Time parts are separated by semicolons rather than colons.
		string now = System.DateTime.Now.ToString("dd.MM.yy -- HH;mm;ss");
		string fileName = "Screenshot" + now + ".png";

		ScreenshotWrapper.TakeScreenshot(bytes, fileName);

		//Help message
        if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
        {
            // Only on desktop is the save folder appended to the message.
            ShowMessage(MessageStrings.GetMessage("SCREENSHOT_SAVED_NO_PATH") + Application.persistentDataPath);
        }
	}

	public void ShowMessage(string message, float timeScale)
	{
		helpMessage.text = message;
		helpMessageDisplayTime = defaultMessageTime * timeScale;
		helpMessageBox.SetActive(true);
        // A label one line high, or one too tall for the table, keeps index 0. For example,
        // relativeSize.y of 3 gives index 2 and height 0.13, while 9 gives 8, which is not below
        // 7, so the height is 0.07.
        int boxIndex = 0;
        if(((int)helpMessage.relativeSize.y - 1) > 0)
        {
            if(((int)helpMessage.relativeSize.y - 1) < boxSizes.Length)
            {
                boxIndex = (int)helpMessage.relativeSize.y - 1;
            }
        }
		helpMessageBox.GetComponent<UIStretch>().relativeSize.y = boxSizes[boxIndex];
	}

	public void ShowMessage(string message)
	{
		ShowMessage(message, 1f);
	}

	public void ConfigMenuChanged()
	{
		// Every call re-reads all controls, so any single change reapplies the whole menu.
		Transform[] transforms = configMenu.GetComponentsInChildren(typeof(Transform), true) as Transform[];
		foreach (Transform t in transforms)
		{
			if (t.gameObject.name == "InvertYCheckBox")
			{
				navBall.InvertYAxis(t.gameObject.GetComponent<UICheckbox>().isChecked);
			}
			else if (t.gameObject.name == "ReferenceCrosshairCheckBox")
			{
                if (t.gameObject.GetComponent<UICheckbox>().isChecked)
                {
                    Camera.mainCamera.GetComponent<Crosshair>().Show();
                }
                else
                {
                    Camera.mainCamera.GetComponent<Crosshair>().Hide();
                }
			}
			else if (t.gameObject.name == "CameraSensitivitySlider")
			{
                // Maps slider range 0–1 to a factor of 0.25–1.75.
                cameraHover.SetSensitivityFactor(0.25f + t.gameObject.GetComponent<UISlider>().sliderValue * 1.5f);
			}
			else if (t.gameObject.name == "SupportMessageTimeSlider")
			{
				// A slider value of 0 gives messages zero display time.
				defaultMessageTime = 5f * t.gameObject.GetComponent<UISlider>().sliderValue;
			}
		}
	}

	/// <summary>
	/// Moves the slider by the Background child's local offset, sizes it to the background's scale
	/// and sets its value, then zeroes the thumb's y and z; the position offset adds up on every
	/// call.
	/// </summary>
	private void SetUpSlider(GameObject slider, float value)
	{
		GameObject thumbToUpdate = null;
		Transform[] transforms = slider.GetComponentsInChildren(typeof(Transform), true) as Transform[];
		foreach (Transform t in transforms)
		{
			if (t.gameObject.name == "Background")
			{
				slider.transform.localPosition += t.localPosition;
				((UISlider)slider.GetComponent("UISlider")).fullSize = new Vector2(t.localScale.x, t.localScale.y);
				((UISlider)slider.GetComponent("UISlider")).sliderValue = value;
			}
			if (t.gameObject.name == "Thumb")
			{
				thumbToUpdate = t.gameObject;
			}
		}
		if (thumbToUpdate != null) {
			thumbToUpdate.transform.localPosition = new Vector3(thumbToUpdate.transform.localPosition.x, 0, 0);
		}
	}

	public void WaitTransitionAndGoToMode(Mode mode)
	{
		waitingForCameraTween = true;
		modeToBe = mode;
	}

	public float GetHelpMessageDisplayTime()
	{
		return 0f;
	}
}
