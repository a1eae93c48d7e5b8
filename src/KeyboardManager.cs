using UnityEngine;

public class KeyboardManager : MonoBehaviour
{
	public GameObject prefabLabel;

	private AnnotationManager annotationManager;
	private ModeManager modeManager;
	private UILabel selectedLabel;
	private bool waitingForLabel;
	private TouchScreenKeyboard keyboard;
	private string currEdit = string.Empty;
	private float fontSizeMultiplyer = 7f;	//the multiplyer for the size of the annotation
												// decided previously to be 8.5f for the biggest option
												// 7f seems to be a better compromisse
	private float lastYsize = 1f;

	private void Start()
	{
		annotationManager = GameObject.Find("AnnotationManager").GetComponent<AnnotationManager>();
		modeManager = GameObject.Find("ModeManager").GetComponent<ModeManager>();
		// Keeps key presses such as Shift and Escape visible to Input while the desktop text area
		// holds focus, which the newline and cancel checks in Update rely on.
		Input.eatKeyPressOnTextFieldFocus = false;
		// Opening once and deactivating gives the field a keyboard instance before any label
		// exists, so FinishEditing can always touch it.
		keyboard = TouchScreenKeyboard.Open(string.Empty);
		keyboard.active = false;
	}

	/// <summary>
	/// Drives one label at a time: the first release over the scene creates it, later frames copy
	/// typed text into it until a plain newline, Escape, or the mobile keyboard closing ends
	/// editing.
	/// </summary>
	private void Update()
	{
		//When the mode switches or editing is over, disable keyboard and label.
		if (!annotationManager.IsEditingText() || modeManager.GetMode() != ModeManager.Mode.Annotation)
		{
			FinishEditing();
			return;
		}

		//if there's no label to edit, try to add one when the screen is touched.
		//if is over a gui the label isnt added
		if (selectedLabel == null && !waitingForLabel && !annotationManager.IsErasing())
		{
			if (Input.GetMouseButtonUp(0))
			{
				if (CheckIfOverGUI.IsOverGUI(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0)))
					return;
				// The UILabel sits on a child of the prefab; the root is what gets parented here
				// and what FinishEditing destroys when the text ends up empty.
				GameObject label = (GameObject)Instantiate(prefabLabel);
				label.name = "AnnotationLabel";
				label.transform.parent = annotationManager.GetAnnotationGO().transform;
				label = label.GetComponentInChildren<UILabel>().gameObject;

				// Scale grows with the chosen annotation size and the camera distance, e.g. size
				// 0.01 at distance 2 gives 0.01 * 2 * 7 = 0.14.
				float answer = annotationManager.GetSize() * annotationManager.distance * fontSizeMultiplyer;
				//problem with the size of the low size option
				if (annotationManager.GetSize() == 0.003f)
					answer = answer * 1.38f;
				if (annotationManager.GetSize() == 0.015f)
					answer = answer * 0.65f;

				label.transform.localScale = new Vector3(answer, answer, answer);
				label.transform.position = annotationManager.GetPointInGlass(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
				label.transform.rotation = Camera.mainCamera.transform.rotation;

				selectedLabel = label.GetComponent<UILabel>();
				selectedLabel.color = annotationManager.GetColor();
				lastYsize = 1f;
				keyboard = TouchScreenKeyboard.Open(string.Empty);
			}
			return;
		}
		
		//while the label is being edited:
		if (selectedLabel == null)
			return;
		//when editing in device the keyboard must be used
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			currEdit = keyboard.text;
		selectedLabel.text = currEdit;
		if (currEdit.Equals(string.Empty) || currEdit.Equals("|"))
        {	//made to slow the blinking
            // The cast binds before the multiply, so this is whole seconds times nine, and the
            // parity follows the parity of the whole second; the caret toggles once per second.
            if ((int)Time.time * 9 % 2 == 0)
            {
                selectedLabel.text = "|";
            }
            else
            {
                selectedLabel.text = string.Empty;
            }
        }
		
		// The label's relative height grows by one line when a newline is entered, so a height
		// above the last recorded one means Enter was pressed since the last frame.
		bool hasJumped = (selectedLabel.relativeSize.y > lastYsize) ? true : false;
		//allows the text to be pushed down before updating the height
		if (hasJumped)
		{
			// dont end editing when new line is added
            // KEYCODE FOR PC KEYBOARD
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) //shift+enter is being used instead of enter because it wouldn't work 
			{
                // update the last : for now no change to position is being made 
				lastYsize = selectedLabel.relativeSize.y;
			}
			else
	        {
				// end editing on a plain new line
				FinishEditing();
	        }
		}
		
		if(Input.GetKey(KeyCode.Escape))
			FinishEditing();

		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
            if (keyboard.done || !keyboard.active) 
				FinishEditing();
		}
	}

	/// <summary>
	/// On desktop an IMGUI text area gathers the typing into currEdit, which Update then copies
	/// into the label each frame.
	/// </summary>
	private void OnGUI()
	{
		//on platforms other than mobile dont use the touch screen keyboard
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android
			&& annotationManager.IsEditingText() && selectedLabel != null)
		{
			GUI.SetNextControlName("textArea");
			currEdit = GUI.TextArea(new Rect(Screen.width * 0.83f, Screen.height * 0.35f, Screen.width * 0.15f, Screen.height * 0.4f), currEdit);
			GUI.FocusControl("textArea");
		}

	}

	/// <summary>
	/// Taking the current height as the baseline stops the label's existing lines from being read
	/// as a freshly entered newline.
	/// </summary>
	public void SelectLabel(UILabel label)
	{
		selectedLabel = label;
		currEdit = label.text;
		lastYsize = label.relativeSize.y;
		waitingForLabel = false;

		keyboard = TouchScreenKeyboard.Open(label.text);
	}

	public void WaitForLabel()
	{
		waitingForLabel = true;
	}

	public void StopWaitingForLabel()
	{
		waitingForLabel = false;
		FinishEditing();
	}

	public bool IsWaitingForLabel()
	{
		return waitingForLabel;
	}

	private void FinishEditing()
	{
		if (selectedLabel != null)
		{
			// Trimming first means a label holding only spaces or newlines counts as empty and is
			// destroyed rather than left invisible in the scene.
			currEdit = currEdit.Trim();
			selectedLabel.text = currEdit;
			if (selectedLabel.text == string.Empty)
				Destroy(selectedLabel.gameObject.transform.parent.gameObject); // deletes label, and label text GameObject
		}

		// The keyboard opened in Start is never null here, so this also runs safely when no label
		// was selected.
		keyboard.active = false;
		currEdit = string.Empty;
		selectedLabel = null;
	}
}
