/*
 * Toggles the lesson and object side menus, and opens or closes lesson parts and steps. Both
 * managers are components on the same "SideMenuManager" object. For a part or a step, the first
 * TweenScale under the parent, inactive ones included, acts as the open state. Unless its
 * tweenFactor is exactly 1, the entry is shown using the indices from the adjuster on the parent.
 * Otherwise it is hidden.
 */
using UnityEngine;

public class ButtonCallSideMenuManager : MonoBehaviour 
{
	private SideMenuManager manager;
	SideMenuLessonCreatorAndKeeper lessonManager;
	
	void Start()
	{
		manager = GameObject.Find("SideMenuManager").GetComponent<SideMenuManager>();
		lessonManager = GameObject.Find("SideMenuManager").GetComponent<SideMenuLessonCreatorAndKeeper>();
	}
	
	void OnClick()
	{
		if(gameObject.name == "LessonBtn")
		{
			manager.ToggleLessonMenuVisible();
		}
		else if(gameObject.name == "ObjectsBtn")
		{
			manager.ToggleObjectsMenuVisible();
		}
		else if(gameObject.name == "PartBackground")
		{
			TweenScale internalScale = gameObject.transform.parent.gameObject.GetComponentsInChildren<TweenScale>(true)[0];
			// The comparison is exact, so an entry that is mid-tween counts as closed and a click
			// opens it.
			if(internalScale.tweenFactor != 1)
			{
				lessonManager.ShowPart(gameObject.transform.parent.gameObject.GetComponent<SidePanelPartAdjuster>().lesson, gameObject.transform.parent.gameObject.GetComponent<SidePanelPartAdjuster>().part);
			}
			else
			{
				lessonManager.HidePart();
			}
		}
		else if(gameObject.name == "StepBackground")
		{
			// Same open-state test as for parts, here reading lesson, part and step from
			// SidePanelStepAdjuster.
			TweenScale internalScale = gameObject.transform.parent.gameObject.GetComponentsInChildren<TweenScale>(true)[0];
			if(internalScale.tweenFactor != 1)
			{
				lessonManager.ShowStep(gameObject.transform.parent.gameObject.GetComponent<SidePanelStepAdjuster>().lesson, gameObject.transform.parent.gameObject.GetComponent<SidePanelStepAdjuster>().part, gameObject.transform.parent.gameObject.GetComponent<SidePanelStepAdjuster>().step);
			}
			else
			{
				lessonManager.HideStep();
			}
		}
	}
}
