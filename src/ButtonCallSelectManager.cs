/*
 * Sends clicks on the highlight color bars and selection panel elements to SelectManager. Color
 * bars pass a color name, using camelCase for the two-word colors. Names starting with "Btn" go to
 * SelectManagerDisplayHelper. The selected-item background points the camera at the current
 * selection, and a step background forwards its parent's name as the chosen menu item.
 */
using UnityEngine;

public class ButtonCallSelectManager : MonoBehaviour 
{
	private SelectManager manager;
	
	void Start()
	{
		manager = (SelectManager)GameObject.Find("SelectManager").GetComponent("SelectManager");
	}

	void OnClick()
	{
		if(gameObject.name == "ColorBarYellow")
		{
			manager.SetHighlightColor("yellow");
		}
		else if(gameObject.name == "ColorBarBlue")
		{
			manager.SetHighlightColor("blue");
		}
		else if(gameObject.name == "ColorBarRed")
		{
			manager.SetHighlightColor("red");
		}
		else if(gameObject.name == "ColorBarPurple")
		{
			manager.SetHighlightColor("purple");
		}
		else if(gameObject.name == "ColorBarGreen")
		{
			manager.SetHighlightColor("green");
		} 
		else if(gameObject.name == "ColorBarOrange")
		{
			manager.SetHighlightColor("orange");
		}
		else if(gameObject.name == "ColorBarLightBlue")
		{
			manager.SetHighlightColor("lightBlue");
		}
		else if(gameObject.name == "ColorBarLightGreen")
		{
			manager.SetHighlightColor("lightGreen");
		}
		else if(gameObject.name == "ColorBarPink")
		{
			manager.SetHighlightColor("pink");
		}
		else if(gameObject.name == "ColorBarBrown")
		{
			manager.SetHighlightColor("brown");
		}
		else if(gameObject.name.StartsWith("Btn"))
		{
			SelectManagerDisplayHelper.CallSelectManager (manager, gameObject);	
		}
		else if(gameObject.name == "SelectedDisplayBackground")
		{
			// The camera and its CameraHover are looked up at click time rather than stored.
			Camera.mainCamera.GetComponent<CameraHover>().LookAtSelectableObject(manager.GetSelected());
		}
		else if(gameObject.name == "StepBackground")
		{
			// Uses the parent's name, because the background object itself is always called
			// "StepBackground".
			manager.MenuItemSelected(gameObject.transform.parent.gameObject.name);
		}
	}
}
