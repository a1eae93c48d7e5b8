/*
 * Handles tutorial navigation clicks: MainMenuBtn returns to the last scene, and NextBtn and
 * PrevBtn change the displayed image.
 */
using UnityEngine;

public class ButtonCallTutorialManager : MonoBehaviour 
{
	private SceneManager sceneManager;
	private TutorialManager manager;
	
	void Start()
	{
		manager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
	}

	void OnClick()
	{
		if(gameObject.name == "MainMenuBtn")
		{
			manager.LoadLastScene();
		}
		else if(gameObject.name == "NextBtn")
		{
			manager.NextImage();
		}
		else if(gameObject.name == "PrevBtn")
		{
			manager.PrevImage();
		}
	}
}
