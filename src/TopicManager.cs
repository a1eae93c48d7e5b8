/*
 * Walks a topic's lessons, parts and steps, loaded from the Portuguese or English file by
 * language, and runs the actions of the current step. AdvanceTopic, RetrocessTopic and the Select
 * methods move the lesson/part/step cursor, then ExecuteStepActions runs the part's default
 * actions followed by the step's actions, and the lesson manager is told the new position.
 * ExecuteAction reads each action's type string and its target, which may carry a second value
 * after '@', and forwards the work to SelectManager, AnimationManager, the camera or the lesson
 * manager.
 */
using UnityEngine;

public class TopicManager : MonoBehaviour 
{
	public string topicFileName_PT;
	public string topicFileName_EN;
	private Topic topic;
	private SelectManager selectManager;
	private AnimationManager animationManager;
	private UniqueLessonManager lessonManager;
	private CameraHover mainCamera;
	
	private SideMenuManager sideMenuManager;
	private SideMenuLessonCreatorAndKeeper lessonMenu;
	
	/* current lesson/part/step selected */
	public int lesson, part;
	/// <summary>
	/// Starts at -1 so the first AdvanceTopic lands on step 0.
	/// </summary>
	public int step = -1;
	
	
	void Awake() {
		selectManager = GameObject.Find("SelectManager").GetComponent<SelectManager>();
		sideMenuManager = GameObject.Find("SideMenuManager").GetComponent<SideMenuManager>();
		lessonMenu = GameObject.Find("SideMenuManager").GetComponent<SideMenuLessonCreatorAndKeeper>();
		animationManager = GameObject.Find("AnimationManager").GetComponent<AnimationManager>();
		mainCamera = Camera.mainCamera.GetComponent<CameraHover>();
		lessonManager = GameObject.Find("UniqueLessonManager").GetComponent<UniqueLessonManager>();
		
		if(SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese){
			topic = TopicManipulator.LoadTopic(topicFileName_PT);
		}
		else {
			topic = TopicManipulator.LoadTopic(topicFileName_EN);
		}
	}
	
	public Topic GetTopic () {
		return topic;
	}
	
	public void AdvanceTopic () {
		// Carries like a counter: with 3 steps in part 0, step 2 becomes 3 and wraps to step 0 of
		// part 1. Past the last lesson the cursor clamps to the final step, and that step's
		// actions run again.
		step++;
		if (step == topic.data.lessons[lesson].parts[part].steps.Count) {
			step = 0;
			part++;
			if (part == topic.data.lessons[lesson].parts.Count) {
				part = 0;
				lesson++;
				if (lesson == topic.data.lessons.Count) {
					lesson = topic.data.lessons.Count - 1;
					part = topic.data.lessons[lesson].parts.Count - 1;
					step = topic.data.lessons[lesson].parts[part].steps.Count - 1;
				}
			}
		}
		ExecuteStepActions();
		sideMenuManager.ShowLessonMenu();
		lessonMenu.ShowStep(lesson, part, step);
		lessonManager.StepWasSelected(lesson, part, step);
	}
	
	public void RetrocessTopic () {
		
		bool bypassStep = false;
		
		// Borrows in reverse: from lesson 1, part 0, step 0 it moves to the last step of the last
		// part of lesson 0. At the very first step it stays at 0,0,0, with bypassStep skipping the
		// lookups that would index lesson -1.
		step--;
		if (step < 0) {
			part--;
			if (part < 0) {
				lesson--;
				if (lesson < 0) {
					lesson = 0;
					part = 0;
					step = 0;
					bypassStep = true;
				}
				
				if(!bypassStep)
				{
					part = topic.data.lessons[lesson].parts.Count - 1;
				}
			}
			
			if(!bypassStep)
			{
				step = topic.data.lessons[lesson].parts[part].steps.Count - 1;
			}
		}
		ExecuteStepActions();
		sideMenuManager.ShowLessonMenu();
		lessonMenu.ShowStep(lesson, part, step);
		lessonManager.StepWasSelected(lesson, part, step);
	}
	
	public void SelectLesson (int lessonIndex) {
		SelectPart(lessonIndex, 0);
	}
	
	/// <summary>
	/// Unlike SelectStep, this neither opens the lesson menu nor marks the step in it.
	/// </summary>
	public void SelectPart (int lessonIndex, int partIndex) {
		lesson = lessonIndex;
		part = partIndex;
		step = 0;
		ExecuteStepActions();
		lessonManager.StepWasSelected(lesson, part, step);
	}
	
	public void SelectStep (int lessonIndex, int partIndex, int stepIndex) {
		// Reselecting the current step does nothing, so its actions are not run twice.
		if (lesson == lessonIndex && part == partIndex && step == stepIndex) {
			return;
		}
		lesson = lessonIndex;
		part = partIndex;
		step = stepIndex;
		ExecuteStepActions();
		sideMenuManager.ShowLessonMenu();
		lessonMenu.ShowStep(lesson, part, step);
		lessonManager.StepWasSelected(lesson, part, step);
	}
	
	public void ExecuteStepActions () {
		// Part-level default actions run before the step's own, so a step's actions act on the
		// state the defaults leave.
		foreach (Action action in topic.data.lessons[lesson].parts[part].defaultActions) {
			ExecuteAction(action);
		}
		foreach (Action action in topic.data.lessons[lesson].parts[part].steps[step].actions) {
			ExecuteAction(action);
		}
	}
	
	private void ExecuteAction (Action action) {
		if(action.type == "Select" || action.type == "Focus"){
			GameObject obj = FindGameObject(action.target);
			if (obj == null) {
				return;
			}
			SelectableObject selectObj = GetSelectableObjectComponent(obj);
			if (selectObj == null){
				return;
			}
			if (action.type == "Select") {
				selectManager.Select(selectObj);
			}
			else{
				selectManager.Focus(selectObj);
			}
		}
		else if(action.type == "Highlight" || action.type == "Unhighlight" || action.type == "HighlightSingle"){
			// Highlight targets take the form "object@color"; without '@' the color is empty, and
			// Unhighlight ignores it.
			GameObject obj = FindGameObject(action.target.Split('@')[0]);
			if (obj == null) {
				return;
			}
			SelectableObject selectObj = GetSelectableObjectComponent(obj);
			if (selectObj == null){
				return;
			}
			string color = string.Empty;
			if(action.target.Split('@').Length > 1){
				color = action.target.Split('@')[1];
			}
			if(action.type == "HighlightSingle"){
				selectManager.HighlightSingleObject(selectObj, color);
			}
			else if(action.type == "Unhighlight"){
				selectManager.Unhighlight(selectObj);
			}
			else if(action.type == "Highlight"){
				selectManager.HighlightMultiple(selectObj, color);
			}
		}
		else if(action.type == "UnhighlightAll"){
			selectManager.UnhighlightAll();
		}
		else if(action.type == "Hide" || action.type == "Unhide"){
			GameObject obj = FindGameObject(action.target);
			if (obj == null) {
				return;
			}
			SelectableObject selectObj = GetSelectableObjectComponent(obj);
			if (selectObj != null) {
				if (action.type == "Hide") {
					selectManager.Hide(selectObj);
				} else {
					selectManager.Show(selectObj);
				}
			} else {
				// Objects without a SelectableObject are toggled directly; unhiding also clears
				// the highlight on every SelectableObject beneath them.
				if (action.type == "Hide") {
					obj.SetActive(false);
				} else {
					obj.SetActive(true);
					foreach(SelectableObject child in obj.GetComponentsInChildren(typeof(SelectableObject))){
						child.Highlight(false, "");
					}
				}
			}
		}
		else if(action.type == "ShowOnly"){
			GameObject obj = FindGameObject(action.target);
			if (obj == null) {
				return;
			}
			SelectableObject selectObj = GetSelectableObjectComponent(obj);
			if (selectObj != null) {
				selectManager.ShowOnly(selectObj);
			}
		}
		else if(action.type == "PlayPart" || action.type == "PlayLoop"){
			// Both play types need an "object@part" target; the part name goes to
			// PlayAnimationPart, and a target without '@' does nothing.
			if (action.target.Contains("@")) {
				string btnKey = action.target.Split('@')[0];
				string animationButtonName = action.target.Split('@')[1];
				GameObject obj = FindGameObject(btnKey);
				
				if (obj == null) {
					return;
				}
				AnimatorControl animObj = GetAnimatorComponent(obj);
				if (animObj == null){
					return;
				}
				animObj.PlayAnimationPart(animationButtonName);
				animationManager.ShowAnimationMenu(animObj);
				SelectableObject selObj = GetSelectableObjectComponent(obj);
				if(selObj != null){
					mainCamera.FollowAnimatedObject(selObj.cameraGuideForAnimation, selObj.cameraTargetForAnimation);
				}
			}
		}
		else if(action.type == "MoveCamera"){
			GameObject obj = FindGameObject(action.target);
			// obj is null when no object matches the name and is passed on as is.
			mainCamera.MoveCameraToSpot(obj);
		}
		else if(action.type == "ExecuteAction"){
			lessonManager.ExecuteUniqueAction(action.target);
		}
		else {
			print("Action not implemented:" + action.type);
		}
	}
	
	/// <summary>
	/// GameObject.Find returns only active objects, so inactive ones are looked up under the
	/// SceneObjects root instead.
	/// </summary>
	private GameObject FindGameObject (string name) {
		GameObject obj = GameObject.Find(name);
		if (obj == null) {
			obj = FindDisabledGameObject(name);
		}
		return obj;
	}
	
	private GameObject FindDisabledGameObject (string name) {
		GameObject sceneObjects = GameObject.Find("SceneObjects");
		// The true argument includes inactive children; the first Transform in the returned order
		// with a matching name wins.
		foreach(Transform tra in sceneObjects.GetComponentsInChildren(typeof(Transform), true)){
			if(tra.gameObject.name == name){
				return tra.gameObject;
			}
		}
		return null;
	}
	
	private SelectableObject GetSelectableObjectComponent (GameObject obj) {
		return obj.GetComponent("SelectableObject") as SelectableObject;
	}
	
	private AnimatorControl GetAnimatorComponent (GameObject obj) {
		return obj.GetComponent("AnimatorControl") as AnimatorControl;
	}
}
