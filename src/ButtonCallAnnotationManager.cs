/*
 * Sends annotation toolbar clicks to AnnotationManager, choosing the action from the button's
 * GameObject name. Color bars pass a lowercase color name. The other buttons resize, undo, toggle
 * the eraser or the text editor, or close and destroy the annotation. Names not listed are
 * ignored.
 */
using UnityEngine;

public class ButtonCallAnnotationManager : MonoBehaviour 
{
	private AnnotationManager manager;
	
	void Start()
	{
		manager = GameObject.Find("AnnotationManager").GetComponent<AnnotationManager>();
	}
	
	void OnClick()
	{
		if(gameObject.name == "ColorBarBlue")
		{
			manager.SetColor("blue");
		}
		else if(gameObject.name == "ColorBarRed")
		{
			manager.SetColor("red");
		}
		else if(gameObject.name == "ColorBarGreen")
		{
			manager.SetColor("green");
		}
		else if(gameObject.name == "ColorBarYellow")
		{
			manager.SetColor("yellow");
		}
		else if(gameObject.name == "ColorBarBlack")
		{
			manager.SetColor("black");
		}
		else if(gameObject.name == "BiggerBtn")
		{
			manager.SizeUp();
		}
		else if(gameObject.name == "SmallerBtn")
		{
			manager.SizeDown();
		}
		else if(gameObject.name == "UndoBtn")
		{
			manager.Undo();
		}
		else if(gameObject.name == "EraserBtn")
		{
			manager.ToggleEraser();
		}
		else if(gameObject.name == "PencilKeyboardBtn")
		{
			manager.ToggleTextEditor();
		}
		else if(gameObject.name == "TrashBtn")
		{
			manager.CloseAnnotationAndDestroyIt();
		}
	}
}
