/*
 * Removes the text annotation this button sits under when it is both pressed and released on its
 * own collider, and records the removal as an undo step. A press claims the keyboard manager's
 * waiting state unless something else already holds it. Any later release gives that claim up,
 * whether or not the release landed on the button. The removed object is deactivated, not
 * destroyed, and the undo step keeps a reference to it.
 */
using UnityEngine;

public class AnnotationTrashBtn : MonoBehaviour 
{
	private AnnotationManager manager;
	private KeyboardManager keyboardManager;
	private BoxCollider box;
	/// <summary>
	/// True from a press that claimed the waiting state until the next release.
	/// </summary>
	private bool wasClicked = false;
	
	void Start()
	{
		manager = (AnnotationManager)GameObject.Find("AnnotationManager").GetComponent("AnnotationManager");
		keyboardManager = GameObject.Find("KeyboardManager").GetComponent<KeyboardManager>();
		box = gameObject.GetComponent<BoxCollider>();
	}
	
	void Update()
	{
		bool clicked = false;
		Vector3 clickVector = Vector3.zero;
		if (Input.GetMouseButtonDown (0)) 
		{
			clicked = true;
			clickVector = Input.mousePosition ;
		}
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began) 
		{
			clicked = true;
			clickVector = Input.touches[0].position ;
		}
		if(clicked)
		{
			Ray ray = Camera.main.ScreenPointToRay (clickVector);
			RaycastHit hit;
			if (box.Raycast (ray, out hit, 500f)) 
			{
				OnClick();
			}
			// Returning on the press frame means a press and a release are never handled in the
			// same frame.
			return;
		}
		bool released = false;
		clickVector = Vector3.zero;
		if(Input.GetMouseButtonUp (0))
		{
			released = true;
			clickVector = Input.mousePosition;
		}
		if(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended)
		{
			released = true;
			clickVector = Input.touches[0].position;				
		}
		if(released)
		{
			Ray ray = Camera.main.ScreenPointToRay(clickVector);
			RaycastHit hit;
			if(box.Raycast(ray, out hit, 500f))
			{
				OnRelease();
			}
			// A release anywhere ends the claim. A release on the box has already run OnRelease by
			// this point.
			if(wasClicked)
			{
				wasClicked = false;
				keyboardManager.StopWaitingForLabel();
			}
			return;
		}
	}
	
	private void OnClick() 
	{
		// If a label drag or another press already holds the wait, this press is ignored, and the
		// following release will not delete anything.
		if(keyboardManager.IsWaitingForLabel())
		{
			return;
		}
		wasClicked = true;
		keyboardManager.WaitForLabel();
	}
	
	private void OnRelease() 
	{
		if(!wasClicked)
		{
			return;
		}
		EditStep newStep = new EditStep();
		newStep.type = EditStep.Type.TextRemove;
		// The parent object is what gets removed and later deactivated.
		newStep.removedObj = gameObject.transform.parent.gameObject;
		manager.AddStepToUndoList(newStep);
		gameObject.transform.parent.gameObject.SetActive(false);
	}
}
