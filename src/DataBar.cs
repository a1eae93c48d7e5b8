/*
 * After each SetHeight, grows a bar's local z scale from 0 to a clamped target over three seconds.
 * SetText fills the first child UILabel, inactive ones included, and stretches the child named
 * "BoardHolster" along x to the label's width.
 */
using UnityEngine;

public class DataBar : MonoBehaviour {
	private float tween = -1;
	private float totalTime = 3;
	private float minHeight = .05f;
	private float idealZScale;
	private UILabel label;
	private Renderer cubeRenderer;
	private bool showTextOnly;
	private GameObject boardHoster;
	
	public void SetHeight(float height)
	{
		// Heights at or below 0 give 0, which IsActive reports as inactive; 0.02 is raised to
		// 0.05.
		if(height <= 0)
			idealZScale = 0;
		else if(height < minHeight)
			idealZScale = minHeight;
		else
			idealZScale = height;
		tween = totalTime;
		transform.localScale = new Vector3(transform.localScale.x,transform.localScale.y,0);
		showTextOnly = false;
	}
	
	public void Update ()
	{
		if(tween < 0)
		{
			transform.localScale = new Vector3(transform.localScale.x,transform.localScale.y,idealZScale);
			return;
		}
		// Target 2, 1.5 s in (tween 1.5) gives a z of 2 * 1.5 / 3 = 1. Once tween is negative, z
		// holds at the target.
		float zScale = idealZScale * (totalTime - tween)/totalTime;
		transform.localScale = new Vector3(transform.localScale.x,transform.localScale.y,zScale);
		tween-=Time.deltaTime;

		if(cubeRenderer == null)
		{
			cubeRenderer = gameObject.GetComponentInChildren<MeshRenderer>();
		}
		// This runs only while growing, and SetHeight clears the flag, so ShowOnlyText must follow
		// SetHeight.
		if(showTextOnly)
		{
			cubeRenderer.enabled = false;
		}
		else
		{
			cubeRenderer.enabled = true;
		}	
	}
	
	public void SetText(string text)
	{
		// Check for the label.
        if (label == null)
			label = gameObject.GetComponentsInChildren(typeof(UILabel), true)[0] as UILabel;
		
		// Check for boardhoster, set it to the label size.
		if(boardHoster == null){
		foreach(Transform t in gameObject.GetComponentsInChildren(typeof(Transform),true))
			{
				if(t.gameObject.name == "BoardHolster")
				{
					boardHoster = t.gameObject;
				}
			}
		}
		
        label.text = text;
		Vector3 scale = boardHoster.transform.localScale;
		scale.x = label.relativeSize.x;
		boardHoster.transform.localScale = scale;
		
	}
	
	public void ShowOnlyText()
	{
		showTextOnly = true;
	}
	
	public bool IsActive()
	{
		if(idealZScale == 0f)
			return false;
		else
			return true;
	}
}
