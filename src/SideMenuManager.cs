/*
 * Keeps the lesson and objects side menus mutually exclusive and mirrors their state in two button
 * sprites. Opening either menu closes the other through its toggle and rearranges its tables;
 * ShowLessonMenu and HideMenus toggle only when needed, and Init runs both toggles once on the
 * first Update.
 */
using UnityEngine;

public class SideMenuManager : MonoBehaviour {

	private GameObject lessonMenu;
	private GameObject objectsMenu;
	
	private UISprite lessonBtn;
	private UISprite objectsBtn;
	
	private bool initialized;
	
	
	void Awake () {
		lessonMenu = GameObject.Find("LessonMenu");
		objectsMenu = GameObject.Find("ObjectsMenu");
		
		lessonBtn = GameObject.Find("LessonBtn").GetComponent<UISprite>();
		objectsBtn = GameObject.Find("ObjectsBtn").GetComponent<UISprite>();
	}
	
	void Update () {
		if (!initialized) {
			Init();
		}
	}
	
	void Init () {
		initialized = true;
		
		// Each toggle flips the current state and opening one closes the other, so afterwards at
		// most one menu is open.
		ToggleLessonMenuVisible();
		ToggleObjectsMenuVisible();
	}
	
	public void ToggleLessonMenuVisible () {
		lessonMenu.SetActive(!lessonMenu.activeInHierarchy);
		if (lessonMenu.activeInHierarchy) {
			lessonBtn.spriteName = "LessonBtnDown";
			objectsBtn.spriteName = "ObjectsBtnUp";
			// The nested toggle closes the other menu and takes its else branch, so the recursion
			// stops after one call.
			if (objectsMenu.activeInHierarchy) {
				ToggleObjectsMenuVisible();
			}
			gameObject.GetComponent<SideMenuLessonCreatorAndKeeper>().RearrangeTables();
		}
		else {
			lessonBtn.spriteName = "LessonBtnUp";
		}
	}
	
	public void ShowLessonMenu () {
		if (!lessonMenu.activeInHierarchy) {
			ToggleLessonMenuVisible();
		}
	}
	
	public void ToggleObjectsMenuVisible () {
		objectsMenu.SetActive(!objectsMenu.activeInHierarchy);
		if (objectsMenu.activeInHierarchy) {
			objectsBtn.spriteName = "ObjectsBtnDown";
			lessonBtn.spriteName = "LessonBtnUp";
			if (lessonMenu.activeInHierarchy) {
				ToggleLessonMenuVisible();
			}
			gameObject.GetComponent<SideMenuObjectsCreatorAndKeeper>().RearrangeTables();
		}
		else {
			objectsBtn.spriteName = "ObjectsBtnUp";
		}
	}
	
	public void HideMenus () {
		if (objectsMenu.activeInHierarchy) {
			ToggleObjectsMenuVisible();
		}
		if (lessonMenu.activeInHierarchy) {
			ToggleLessonMenuVisible();
		}
	}
}
