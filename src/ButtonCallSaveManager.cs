/*
 * Sends clicks on the save, load and trash file buttons to the matching SaveManager method, chosen
 * by GameObject name. Other names do nothing.
 */
using UnityEngine;

public class ButtonCallSaveManager : MonoBehaviour 
{
	private SaveManager manager;
	
	void Start()
	{
		manager = GameObject.Find("SaveManager").GetComponent<SaveManager>();
	}
	
	void OnClick()
	{
		if(gameObject.name == "SaveFileBtn")
		{
			manager.SaveBtn();
		}
		else if(gameObject.name == "LoadFileBtn")
		{
			manager.LoadBtn();
		}
		else if(gameObject.name == "TrashFileBtn")
		{
			manager.TrashBtn();
		}
	}
}
