/*
 * On click, DragBtn calls IsRotating(true) and RotateBtn calls IsRotating(false) on the navigation
 * ball.
 */
using UnityEngine;

public class ButtonCallNavegationBall : MonoBehaviour 
{
	private NavegationBall nav;
	
	void Start()
	{
		GameObject ballTexture = GameObject.Find("NavegationBall");
		// The component may sit on the found object itself or on any of its children.
		nav = (NavegationBall)ballTexture.GetComponentInChildren(typeof(NavegationBall));
	}

	void OnClick()
	{
		if(gameObject.name == "DragBtn")
		{
			nav.IsRotating(true);
		} 
		else if(gameObject.name == "RotateBtn")
		{
			nav.IsRotating(false);
		}
	}
}
