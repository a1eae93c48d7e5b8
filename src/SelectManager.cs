/*
 * Tracks which SelectableObject is selected and which are highlighted, and turns mouse or
 * single-touch input into clicks on scene objects. Each frame Update refreshes the title label and
 * button bar, pairs a press with a release on the same object, and hands it to Clicked, which
 * either counts a double-click toward Select in Default mode or toggles a highlight in Highlight
 * mode. Select coordinates the camera, animation menu, lesson manager and mode manager, while
 * Show, Hide, ShowOnly and the highlight methods change visibility and tint. Public methods call
 * Initialize lazily, so they work even when invoked before this component's Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectManager : MonoBehaviour {
	
	private CameraHover mainCamera;
	/// <summary>
	/// Registered non-annotation objects, filled by RegisterSelectable and scanned by ShowOnly and
	/// MenuItemSelected.
	/// </summary>
	private List<SelectableObject> objects;
	private LessonObjects lessonObjects;
	public SelectableObject selected;
	/// <summary>
	/// Objects currently tinted; the highlight methods keep it in step with each object's Highlight
	/// state so UnhighlightAll can undo them all.
	/// </summary>
	private List<SelectableObject> highlighted;
	/// <summary>
	/// Color used when a click in Highlight mode toggles an object; set through SetHighlightColor.
	/// </summary>
	private string highlightColor = string.Empty;
	
	private ModeManager modeManager;
	private AnimationManager animationManager;
	private UniqueLessonManager lessonManager;
	
	/// <summary>
	/// Object under the pointer at press time; a release counts as a click only over this same
	/// object.
	/// </summary>
	private SelectableObject mouseDownHit;
	/// <summary>
	/// Together with clickedObj, marks the first click of a possible double-click; doubleClickTime
	/// is the allowed gap in seconds.
	/// </summary>
	private float timeOfFirstClick;
	private SelectableObject clickedObj;
	private float doubleClickTime = 0.5f;
	
	
	
	private GameObject selectedTitleBackground;
	private GameObject selectedTitle;
	private GameObject selectedButtonBar;
	
	/// <summary>
	/// Guards Initialize so the scene lookups run once, whether Awake or a public method comes
	/// first.
	/// </summary>
	private bool initialized;

	private void Awake () {
		if (!initialized) Initialize();
	}

	private void Initialize () {
		
		initialized = true;
		
		mainCamera = Camera.mainCamera.GetComponent<CameraHover>();
		modeManager = GameObject.Find("ModeManager").GetComponent<ModeManager>();
		animationManager = GameObject.Find("AnimationManager").GetComponent<AnimationManager>();
		lessonManager = GameObject.Find("UniqueLessonManager").GetComponent<UniqueLessonManager>();
		
		highlighted = new List<SelectableObject>();
		
		
		selectedTitle = GameObject.Find("SelectedObjectTitle");
		selectedTitleBackground = GameObject.Find("SelectedObjectTitleArea");
		
		selectedButtonBar = GameObject.Find("SelectedDisplay");
		
		
		
		// The object data file name is the topic's Portuguese file name plus "_objs", so a topic
		// file "X" loads "X_objs".
		string lessonsFile = GameObject.Find("TopicManager").GetComponent<TopicManager>().topicFileName_PT + "_objs";
		
		lessonObjects = LessonObjectsManipulator.LoadLessonObjects(lessonsFile);
		
	}
	
	private void Update () {

		UpdateSelectableDisplay();

		// While the animation bar is showing, the selection button bar stays hidden.
		if (!animationManager.IsShowingAnimationBar()) {
			SelectManagerDisplayHelper.SetupButtonsForDisplay(selected, selectedButtonBar, this);
		} 
		else {
			selectedButtonBar.SetActive (false);
		}
		
		bool mouseDown = false;
		bool mouseUp = false;
		
		if(Input.GetMouseButtonDown(0)) mouseDown = true;
		// Only a single touch counts; with two or more fingers down, touch phases are ignored
		// here.
		if(Input.touchCount == 1) {
			if(Input.GetTouch(0).phase == TouchPhase.Began) {
				mouseDown = true;
			}
		}
		
		if(Input.GetMouseButtonUp(0)) mouseUp = true;
		if(Input.touchCount == 1) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended) {
				mouseUp = true;
			}
		}
		
		// A press over a GUI element returns from Update at once, which also skips the release
		// handling and the annotation check below for this frame.
		if(mouseDown)
		{
			//Check if its on a GUI button
			if(CheckIfOverGUI.IsOverGUI(new Vector3(Input.mousePosition.x, Input.mousePosition.y))) return;
			
			//check if its on a SelectableObject
			Ray guiRay = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			RaycastHit guiHit;
			if (Physics.Raycast(guiRay, out guiHit)) {
				SelectableObject guiAux = guiHit.collider.gameObject.GetComponent("SelectableObject") as SelectableObject;
				if(guiAux != null){
				}
				// The hit collider may belong to a helper, so the lookup falls back first to a
				// HitboxScript's linked SelectableObject, then to the collider's direct parent.
				if(guiAux == null && guiHit.collider.gameObject.GetComponent<HitboxScript>() != null){
					guiAux = guiHit.collider.gameObject.GetComponent<HitboxScript>().sel;
				}
				if(guiAux == null && guiHit.collider.transform.parent != null){
					guiAux = guiHit.collider.transform.parent.gameObject.GetComponent("SelectableObject") as SelectableObject;
				}
				if(guiAux != null){
					mouseDownHit = guiAux;
					
				}
			}
		}
		
		if(mouseUp)
		{
			//Check if its on a GUI button
			if(CheckIfOverGUI.IsOverGUI(new Vector3(Input.mousePosition.x, Input.mousePosition.y))){
				// Releasing over GUI cancels any pending press, so pressing on an object and
				// releasing on a button is not a click.
				mouseDownHit = null;
				return;
			}
			
			//check if its on a SelectableObject
			Ray guiRay = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			RaycastHit guiHit;
			if (Physics.Raycast(guiRay, out guiHit)) {
				
				SelectableObject guiAux = guiHit.collider.gameObject.GetComponent("SelectableObject") as SelectableObject;
				if(guiAux != null){
				}
				if(guiAux == null && guiHit.collider.gameObject.GetComponent<HitboxScript>() != null){
					guiAux = guiHit.collider.gameObject.GetComponent<HitboxScript>().sel;
				}
				if(guiAux == null && guiHit.collider.transform.parent != null){
					guiAux = guiHit.collider.transform.parent.gameObject.GetComponent("SelectableObject") as SelectableObject;
				}
				// A click needs press and release on the same object; a drag that ends over
				// another object or over nothing selects nothing.
				if(guiAux != null && guiAux == mouseDownHit){
					Clicked(guiAux);
				}
			}
			mouseDownHit = null;
		}
		
		//annotations don't need to be directly clicked, so if the movement of the camera is watching them, the object is set as selected
		if(selected != null && selected.gameObject.name.StartsWith("Annotation") && (Camera.mainCamera.GetComponent("CameraHover") as CameraHover).GetTweenTime() <= 0f && Vector3.Angle(selected.GetCenter().forward, Camera.mainCamera.transform.position - selected.GetCenter().position) > 25f){
			// Deselects only once the camera has stopped tweening and the angle between the
			// annotation's forward axis and the direction to the camera exceeds 25 degrees, for
			// example after orbiting 30 degrees away from its front.
			selected = null;
		}
	}
	
	/// <summary>
	/// Called by each SelectableObject; the list is created on first use because registration may
	/// come before Initialize. Annotation objects are left out, so ShowOnly and MenuItemSelected
	/// never touch them.
	/// </summary>
	public void RegisterSelectable (SelectableObject obj) {
		if(objects == null) objects = new List<SelectableObject>();
		if (!obj.gameObject.name.StartsWith("Annotation")){
			objects.Add(obj);
		}
	}
	
	public void Select (SelectableObject obj) {
		if (!initialized) {
			Initialize();
		}
		// In Annotation mode only annotation objects can be selected; null and every other object
		// are ignored.
		if (modeManager.GetMode() == ModeManager.Mode.Annotation){
			if(obj == null || !obj.gameObject.name.StartsWith("Annotation")){
				return;
			}
		}
		// Selecting anything other than an annotation closes the animation menu, stopping playback
		// unless the animator is set to keep going, and releases the camera from following.
		if (animationManager.IsShowingAnimationBar()) {
			if(obj == null || !obj.gameObject.name.StartsWith("Annotation")){
				if (animationManager.GetAnimator().keepAnimationGoing) {
					animationManager.HideAnimationMenu();
				} else {
					animationManager.StopAndHideAnimationMenu();
				}
				mainCamera.FollowAnimatedObject(null, null);
			}
		}
		// Show also calls Focus, so a non-null object is focused twice; a null object only resets
		// the camera's look target.
		Focus(obj);
		Show(obj);
		selected = obj;
		// The lesson manager is notified after selected is updated, including when it is null.
		lessonManager.ObjectWasSelected(selected);
		if ((selected != null) && selected.showAnimationBar) {
			AnimatorControl anim = obj.GetComponent<AnimatorControl>();
			if(anim != null){
				animationManager.ShowAnimationMenu(anim);
			}
			mainCamera.FollowAnimatedObject(selected.cameraGuideForAnimation, selected.cameraTargetForAnimation);
		}
		
		// Annotations release the camera from following and request Annotation mode once the
		// current transition ends.
		if((selected != null) && selected.gameObject.name.StartsWith("Annotation")){
			mainCamera.FollowAnimatedObject(null, null);
			if (modeManager.GetMode() != ModeManager.Mode.Annotation){
				modeManager.WaitTransitionAndGoToMode(ModeManager.Mode.Annotation);
			}
		}
	}
	
	/// <summary>
	/// Selects the first registered object whose name equals the button name minus its
	/// four-character prefix, so "btn_Valve" selects "Valve".
	/// </summary>
	public void MenuItemSelected(string name){
		foreach (SelectableObject obj in objects) {
			//remove the "btn_" prefix added before the gameObject name
			if(obj.gameObject.name == name.Substring(4)){
				Select(obj);
				break;
			}
		}
	}
	
	public void Focus (SelectableObject obj) {
		if (!initialized) {
			Initialize();
		}
		if (obj == null) {
			mainCamera.LookAt(null);
			return;
		}
		mainCamera.LookAtSelectableObject(obj);
	}
	
	
	/// <summary>
	/// In Default mode a click selects only as the second click on the same object within
	/// doubleClickTime: clicks at 3.0s and 3.3s select, while 3.0s and 3.7s just restart the window
	/// at 3.7s. Clicks in modes other than Default and Highlight do nothing.
	/// </summary>
	private void Clicked (SelectableObject obj) {
		if(modeManager.GetMode() == ModeManager.Mode.Default){
			//selecting the object is done with a double-click
			if(clickedObj != obj){
				clickedObj = obj;
				timeOfFirstClick = Time.time;
			}
			else if(clickedObj == obj){
				if(Time.time - timeOfFirstClick > doubleClickTime){
					timeOfFirstClick = Time.time;
				}
				else {
					Select(obj);
				}
			}
		}
		else if(modeManager.GetMode() == ModeManager.Mode.Highlight){
			HighlightMultiple(obj, highlightColor);
		}
	}
	
	/// <summary>
	/// Hiding an object that shows an animation bar also stops its animation and releases camera
	/// following; obj must not be null.
	/// </summary>
	public void Hide (SelectableObject obj) {
		if (!initialized) {
			Initialize();
		}
		if (obj.showAnimationBar) {
			animationManager.StopAndHideAnimationMenu();
			mainCamera.FollowAnimatedObject(null, null);
		}
		obj.gameObject.SetActive(false);
	}
	
	public void Show (SelectableObject obj) {
		if (!initialized) {
			Initialize();
		}
		if (obj == null) {
			return;
		}
		obj.gameObject.SetActive(true);
		Focus(obj);
	}
	
	/// <summary>
	/// Hides every registered object that is not a descendant of obj and shows the descendants. obj
	/// is not its own descendant, so if registered it is hidden in the loop and shown again at the
	/// end.
	/// </summary>
	public void ShowOnly (SelectableObject obj) {
		if (!initialized) {
			Initialize();
		}
		// Destroyed Unity objects compare equal to null, so this drops registrations whose objects
		// were destroyed.
		objects.RemoveAll(delegate(SelectableObject s){return s == null;});
		foreach (SelectableObject s in objects) {
			if(s.name == "Bateria") print(s.name + " - " + s.transform.parent.name);
			if(!IsChildOf(obj, s)){
				Hide(s);
			}
			else{
				Show(s);
			}
			
		}
		// Each Show refocuses the camera, so this last call leaves it on obj.
		Show(obj);
	}
	
	/// <summary>
	/// Clears every existing highlight first, so obj ends up as the only highlighted object.
	/// </summary>
	public void HighlightSingleObject (SelectableObject obj, string color){
		if (!initialized) {
			Initialize();
		}
		
		UnhighlightAll();
		obj.Highlight(true, color);
		highlighted.Add(obj);
	}
	
	public void UnhighlightAll (){
		if (!initialized) {
			Initialize();
		}
		foreach (SelectableObject obj in highlighted) {
			obj.Highlight(false, string.Empty);
		}
		highlighted.Clear();
	}
	
	/// <summary>
	/// Toggles obj: a tracked object is removed and untinted, any other is tinted with color and
	/// added.
	/// </summary>
	public void HighlightMultiple (SelectableObject obj, string color){
		if (!initialized) {
			Initialize();
		}
		if(highlighted.Contains(obj)){
			highlighted.Remove(obj);
			obj.Highlight(false, color);
		}
		else{
			obj.Highlight(true, color);
			highlighted.Add(obj);
		}
	}
	
	/// <summary>
	/// Objects not tracked in highlighted are left unchanged.
	/// </summary>
	public void Unhighlight (SelectableObject obj){
		if (!initialized) {
			Initialize();
		}
		if(highlighted.Contains(obj)){
			highlighted.Remove(obj);
			obj.Highlight(false, string.Empty);
		}
	}
	
	public void SetHighlightColor (string color){
		highlightColor = color;
	}
	
	public string GetHighlightColor (){
		return highlightColor;
	}
	
	public SelectableObject GetSelected () {
		return selected;
	}
	
	public List<LessonObject> GetLessonObjects(){
		if (!initialized) {
			Initialize();
		}
		return lessonObjects.data.objects;
	}

	/// <summary>
	/// Shows the selected object's display name, hiding the title area when nothing or an
	/// annotation is selected, or when the name is empty.
	/// </summary>
	private void UpdateSelectableDisplay(){
		if(selected == null || selected.gameObject.name.StartsWith("Annotation")){
			selectedTitle.GetComponent<UILabel>().text = "";
			selectedTitleBackground.SetActive(false);
		}
		else{
			if(selected.GetDisplayName().Equals(string.Empty)) {
				selectedTitleBackground.SetActive(false);
				return;
			}
			selectedTitle.GetComponent<UILabel>().text = selected.GetDisplayName();
			selectedTitleBackground.SetActive(true);
		}
	}
	
	/// <summary>
	/// Walks up starting at possibleChild's parent, so an object is never its own child; both
	/// arguments must be non-null.
	/// </summary>
	private bool IsChildOf(SelectableObject possibleParent, SelectableObject possibleChild){
		for(Transform t = possibleChild.gameObject.transform.parent; t != null; t = t.parent){
			if(t.gameObject == possibleParent.gameObject) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Unlike Select, it skips Focus, the Annotation-mode filter and the lesson-manager notice, but
	/// still activates obj and handles the animation menu and Annotation mode. A null obj leaves an
	/// open animation menu in place.
	/// </summary>
	public void SelectWithoutAdjustingCamera (SelectableObject obj) {
		if (!initialized) {
			Initialize();
		}
		
		if (animationManager.IsShowingAnimationBar() && (obj!=null) && !obj.gameObject.name.StartsWith("Annotation")) {
			if (animationManager.GetAnimator().keepAnimationGoing) {
				animationManager.HideAnimationMenu();
			} else {
				animationManager.StopAndHideAnimationMenu();
			}
			mainCamera.FollowAnimatedObject(null, null);
		}
		selected = obj;
		if(obj != null)obj.gameObject.SetActive(true);
		if ((selected != null) && selected.showAnimationBar) {
			AnimatorControl anim = obj.GetComponent<AnimatorControl>();
			if(anim != null){
				animationManager.ShowAnimationMenu(anim);
			}
			mainCamera.FollowAnimatedObject(selected.cameraGuideForAnimation, selected.cameraTargetForAnimation);
		}
		
		if((selected != null) && selected.gameObject.name.StartsWith("Annotation")){
			mainCamera.FollowAnimatedObject(null, null);
			if (modeManager.GetMode() != ModeManager.Mode.Annotation){
				modeManager.WaitTransitionAndGoToMode(ModeManager.Mode.Annotation);
			}
		}
	}
}
