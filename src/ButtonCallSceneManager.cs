/*
 * Passes this button's name straight to SceneManager.ButtonClicked, which decides what to do with
 * it.
 */
using UnityEngine;

public class ButtonCallSceneManager : MonoBehaviour 
{
	private SceneManager manager;
	
	void Start()
	{
		manager = (SceneManager)GameObject.Find("SceneManager").GetComponent("SceneManager");
	}
	
	void OnClick()
	{
		manager.ButtonClicked(this.name);
	}
}
