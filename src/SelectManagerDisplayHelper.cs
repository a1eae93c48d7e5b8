/*
 * Builds a bar of up to four buttons for the selected object and routes presses back to it.
 * SetupButtonsForDisplay finds the Btn and Img sprites by name, then styles one slot per utility
 * the object reports, in list order, and blanks the rest. CallSelectManager maps a pressed button
 * back through the same utility list, so that list's order must match the bar as built.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectManagerDisplayHelper : MonoBehaviour 
{
	public static void SetupButtonsForDisplay(SelectableObject obj, GameObject buttonsBar, SelectManager manager) 
	{

		// A null selection, or one whose name starts with "Annotation", hides the bar and sets
		// nothing up.
		if(obj == null || obj.gameObject.name.StartsWith("Annotation")){
			buttonsBar.SetActive(false);
			return;
		}else
			buttonsBar.SetActive(true);
		//Separate the ui elements in buttons and images
		UISprite[] btns = new UISprite[4];
		UISprite[] imgs = new UISprite[4];

		// Inactive children are included, so slots hidden earlier are still found; any other
		// sprite is switched off.
		foreach(UISprite sprite in buttonsBar.GetComponentsInChildren(typeof(UISprite), true)){
			//sorting every button and image so we can know every hierarchy of the buttons
			if(sprite.gameObject.name == "Btn1")
				btns[0] = sprite;
			else if(sprite.gameObject.name =="Btn2")
				btns[1] = sprite;
			else if(sprite.gameObject.name =="Btn3")
				btns[2] = sprite;
			else if(sprite.gameObject.name =="Btn4")
				btns[3] = sprite;
			else if(sprite.gameObject.name == "Img1")
				imgs[0] = sprite;
			else if(sprite.gameObject.name =="Img2")
				imgs[1] = sprite;
			else if(sprite.gameObject.name =="Img3")
				imgs[2] = sprite;
			else if(sprite.gameObject.name =="Img4")
				imgs[3] = sprite;
			else 	
				sprite.gameObject.SetActive(false);
		}
		
		//Takes an array of utility list that the object to be selected has and will start naming and layouting them according to its value
		List<string> utilities = obj.GetUtilities();
		
		// Utility i goes to slot i, and each used button gets its collider back.
		for(int i = 0; i < utilities.Count; i ++)
		{
			SetupButton(btns[i], imgs[i], i, utilities, obj);
			btns[i].gameObject.collider.enabled = true;
		}
		// Unused slots stay in place but show a transparent sprite and lose their collider, so
		// they can't be clicked.
		for(int i = utilities.Count; i < 4; i ++)
		{
			btns[i].spriteName = "TransparentSquare";
			imgs[i].spriteName = "TransparentSquare";
			btns[i].gameObject.collider.enabled = false;
		}
	}
	
	public static void CallSelectManager(SelectManager manager, GameObject button){
		SelectableObject obj = manager.GetSelected();
		
		List<string> utilities = obj.GetUtilities();
		// The slot index comes from the button name, for example "Btn3" gives 2.
		int btnNumber = int.Parse(button.name.Replace("Btn", string.Empty)) - 1;
		if(utilities[btnNumber] == "Tag"){
		}else if(utilities[btnNumber] == "Highlight"){
			manager.HighlightMultiple(manager.GetSelected(), manager.GetHighlightColor());
		}else if(utilities[btnNumber] == "Alpha"){
			// The sprite set by SetupButton holds the state: a "Down" sprite means the mode is on,
			// so a press turns it off.
			if(button.GetComponent<UISprite>().spriteName.Contains("Down"))
				manager.GetSelected().SetTransparent(false);
			else
				manager.GetSelected().SetTransparent(true);
		}else if (utilities[btnNumber] == "Detail"){
			if(button.GetComponent<UISprite>().spriteName.Contains("Down"))
				manager.GetSelected().ShowDetail(false);
			else
				manager.GetSelected().ShowDetail(true);
		}
	}
	
	//A function that sets up the buttons for the selected object if they are pressed
	static void SetupButton(UISprite btn, UISprite img, int btnNumber, List<string> utilities, SelectableObject obj)
	{
		bool isPressed = IsPressed(utilities[btnNumber], obj);
		string imgName = GetImageName(utilities[btnNumber]);
		
		// With one utility the button is a single shape; with three, slot 0 is Left, 1 Middle and
		// 2 Right; pressed uses the Down sprite and the "On" icon.
		if(utilities.Count == 1)
		{
			if(isPressed)
			{
				btn.spriteName = "ButtonBarSingleDown";
				img.spriteName = (imgName + "On");
			}
			else
			{
				btn.spriteName = "ButtonBarSingleUp";
				img.spriteName = (imgName + "Off");
			}
		}
		else if (utilities.Count > 1 && btnNumber == 0)
		{
			if(isPressed)
			{
				btn.spriteName = "ButtonBarLeftDown";
				img.spriteName = (imgName + "On");
			}
			else
			{
				btn.spriteName = "ButtonBarLeftUp";
				img.spriteName = (imgName + "Off");
			}
		}
		else if (utilities.Count > 1 && btnNumber == utilities.Count - 1)
		{
			if(isPressed)
			{
				btn.spriteName = "ButtonBarRightDown";
				img.spriteName = (imgName + "On");
			}
			else
				{
					btn.spriteName = "ButtonBarRightUp";
					img.spriteName = (imgName + "Off");
				}
		}
		else if(isPressed)
		{
			btn.spriteName = "ButtonBarMiddleDown";
			img.spriteName = (imgName + "On");
		}
		else
		{
			btn.spriteName = "ButtonBarMiddleUp";
			img.spriteName = (imgName + "Off");
		}
	}
	
	//A function that recieves a utility and returns a boolean value if it is pressed or not
	static bool IsPressed(string utility, SelectableObject obj)
	{
		// "Tag" and any unknown utility show as not pressed.
		if (utility == "Tag")
			return false;
		else if (utility == "Highlight")
			return obj.IsHighlighted();
		else if (utility == "Alpha")
			return obj.IsTransparent();
		else if (utility == "Detail")
			return obj.IsShowingDetail();
		return false;
	}

	/// <summary>
	/// An unknown utility gives an empty base, so its icon is just "On" or "Off".
	/// </summary>
	static string GetImageName(string utility){
		if (utility == "Tag")
			return "SOActive";
		else if (utility == "Highlight")
			return "SOHighlight";
		else if (utility == "Alpha")
			return "SOAlpha";
		else if (utility == "Detail")
			return "SOSlice";
		return string.Empty;
	}
}
