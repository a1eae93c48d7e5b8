/*
 * Sends clicks on mode and configuration buttons to ModeManager and AnnotationManager, chosen by
 * GameObject name. Drawing and text share Annotation mode, and the mode is set again only in some
 * cases before the tool is picked. Each of the three tutorial buttons shows a wait message, dims
 * the config background and leaves two marker objects that survive the scene change. It then loads
 * the Tutorial scene.
 */
using UnityEngine;

public class ButtonCallModeManager : MonoBehaviour 
{
	private ModeManager manager;
	private AnnotationManager annotationManager;
	
	void Start()
	{
		manager = GameObject.Find("ModeManager").GetComponent<ModeManager>();
		annotationManager = GameObject.Find("AnnotationManager").GetComponent<AnnotationManager>();
	}
	
	void OnClick()
	{
		if(gameObject.name == "HighlightBtn")
		{
			manager.SetMode(ModeManager.Mode.Highlight);
		}
		else if(gameObject.name == "AnnotationBtn")
		{
			// SetMode is skipped only when the app is already in Annotation mode and not editing
			// text. SetDrawing runs either way.
			if(manager.GetMode() != ModeManager.Mode.Annotation || (!annotationManager.IsEditingText()))
			{
				manager.SetMode(ModeManager.Mode.Annotation);
			}
			annotationManager.SetDrawing();
		}
		else if(gameObject.name == "TextBtn")
		{
			// The reverse of the drawing case: SetMode is skipped only when the app is already in
			// Annotation mode and editing text.
			if(manager.GetMode() != ModeManager.Mode.Annotation || annotationManager.IsEditingText())
			{
				manager.SetMode(ModeManager.Mode.Annotation);
			}
			annotationManager.SetEditingText();
		}
		else if(gameObject.name == "CaptureBtn")
		{
			manager.SetMode(ModeManager.Mode.Capture);
		}
		else if(gameObject.name == "CaptureScreenShotBtn")
		{
			manager.TakeScreenshot();
		}
		else if(gameObject.name == "ConfigBtn" || gameObject.name == "ConfigMenuBackground" || gameObject.name == "ConfigMenuClose")
		{
			manager.SetMode(ModeManager.Mode.Config);
		} 
		else if(gameObject.name == "ConfigMenuAboutAppBtn")
		{
			manager.ShowMessage(MessageStrings.GetMessage("LOADING_SCENE_PLEASE_WAIT"), 5f);
			GameObject.Find("ConfigMenuBackground").GetComponent<UIWidget>().color = new Color(0,0,0,0.2f);
			// The marker objects must be created before LoadLevel so they are carried into the
			// Tutorial scene.
			CreateSceneGameObject();
			CreateTutorialGameObject("AboutApp");
			Application.LoadLevel("Tutorial");
		} 
		else if(gameObject.name == "ConfigMenuCloseAppBtn")
		{
			Application.Quit();
		} 
		else if(gameObject.name == "ConfigMenuInterfaceDescriptionBtn")
		{			
			manager.ShowMessage(MessageStrings.GetMessage("LOADING_SCENE_PLEASE_WAIT"), 5f);
			GameObject.Find("ConfigMenuBackground").GetComponent<UIWidget>().color = new Color(0,0,0,0.2f);
			CreateSceneGameObject();
			CreateTutorialGameObject("Interface");
			Application.LoadLevel("Tutorial");
		} 
		else if(gameObject.name == "ConfigMenuCommandsTutorialBtn")
		{
			manager.ShowMessage(MessageStrings.GetMessage("LOADING_SCENE_PLEASE_WAIT"), 5f);
			GameObject.Find("ConfigMenuBackground").GetComponent<UIWidget>().color = new Color(0,0,0,0.2f);
			CreateSceneGameObject();
			CreateTutorialGameObject("Commands");
			Application.LoadLevel("Tutorial");
		}
	}

	/// <summary>
	/// Creates a "SceneName" root whose only child is named after the current scene, keeping the
	/// name of the scene being left.
	/// </summary>
	private void CreateSceneGameObject()
	{
		GameObject obj = new GameObject("SceneName");
		GameObject child = new GameObject(Application.loadedLevelName);
		child.transform.parent = obj.transform;
		// Keeping the root across the load keeps its child as well.
		DontDestroyOnLoad(obj);
	}

	/// <summary>
	/// Same pattern as the scene marker: a "Tutorial" root whose child names the section, such as
	/// "Commands" or "Interface".
	/// </summary>
	private void CreateTutorialGameObject(string name)
	{
		GameObject obj = new GameObject("Tutorial");
		GameObject child = new GameObject(name);
		child.transform.parent = obj.transform;
		DontDestroyOnLoad(obj);
	}
}
