/*
 * Runs a paged image tutorial: Start picks one of three texture sets from the name of a child
 * under a "Tutorial" object and the current language, shows its first image, and NextImage and
 * PrevImage page through it with buttons hidden at either end. LoadLastScene loads the scene named
 * by a child of "SceneName", showing only the loading elements of the panel meanwhile. Both marker
 * objects are destroyed after being read, and a missing or unknown tutorial sends the app back to
 * "Main".
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
	
	private Texture[] images;
	public Texture[] interfaceTutorial;
	public Texture[] commandsTutorial;
	public Texture[] aboutAppTutorial;
	
	public Texture[] interfaceTutorial_en;
	public Texture[] commandsTutorial_en;
	public Texture[] aboutAppTutorial_en;
	
	
	public UITexture tutorialPlane;
	
	private int index;
	
	
	private GameObject nextBtn;
	private GameObject prevBtn;
	
	void Start() {
		
		foreach (UISprite loadingSprite in GameObject.Find("LoadingMenu").GetComponentsInChildren<UISprite>(true))
		{
			if (loadingSprite.name == "LoadingSprite")
			{
				if(SelectableObjectsDisplayNames.GetLanguage()	== Language.Portuguese){
					loadingSprite.spriteName = "LoadingImage";
				}
				else
				{
					loadingSprite.spriteName = "LoadingImage_en";
				}
			}
		}
		
		GameObject container = GameObject.Find("Tutorial");
		if (container == null) {
			print("Dont know which tutorial, back to main");
			Application.LoadLevel("Main");
			return;
		}
		
		string tutorialTitle = string.Empty;
		// If the container has several children, the last one visited supplies the title.
		foreach(Transform tra in container.GetComponentsInChildren(typeof(Transform))){
			if(tra.gameObject != container){
				tutorialTitle = tra.gameObject.name;
			}
		}
		Destroy(container);
		if (tutorialTitle == "Interface") {
			if(SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese){
				images = interfaceTutorial;
			}else{
				images = interfaceTutorial_en;
			}
		}
		else if (tutorialTitle == "Commands") {
			if(SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese){
				images = commandsTutorial;
			}else{
				images = commandsTutorial_en;
			}
		}
		else if (tutorialTitle == "AboutApp") {
			if(SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese){
				images = aboutAppTutorial;
			}else{
				images = aboutAppTutorial_en;
			}
		}
		else {
			print("Dont know which tutorial, back to main");
			Application.LoadLevel("Main");
			return;
		}
		
		nextBtn = GameObject.Find("NextImageBtn");
		prevBtn = GameObject.Find("PrevImageBtn");
		
		// Paging starts at image 0, so Previous begins hidden, and Next too when there is only one
		// image.
		prevBtn.SetActive(false);
		if (images.Length == 1) {
			nextBtn.SetActive(false);
		}
		tutorialPlane.material.mainTexture = images[0];
	}
	
	public void NextImage () {
		if (index < images.Length - 1) {
			index++;
			tutorialPlane.material.mainTexture = images[index];
		}
		UpdateBtns();
	}
	
	public void PrevImage () {
		if (index > 0) {
			index--;
			tutorialPlane.material.mainTexture = images[index];
		}
		UpdateBtns();
	}
	
	/// <summary>
	/// Sets each button from index: with 3 images, at 0 Previous is hidden and Next shown, at 2
	/// Next is hidden and Previous shown.
	/// </summary>
	private void UpdateBtns () {
		if (index == images.Length - 1) {
			nextBtn.SetActive(false);
		}
		if (index == 0) {
			prevBtn.SetActive(false);
		}
		if (index < images.Length - 1) {
			nextBtn.SetActive(true);
		}
		if (index > 0) {
			prevBtn.SetActive(true);
		}
	}
	
	public void LoadLastScene () {
		GameObject container = GameObject.Find("SceneName");
		if (container == null) {
			Application.LoadLevel("Main");
			return;
		}
		
		// Stays "Main" when the container has no child.
		string sceneName = "Main";
		foreach(Transform tra in container.GetComponentsInChildren(typeof(Transform))){
			if(tra.gameObject != container){
				sceneName = tra.gameObject.name;
			}
		}
		Destroy(container);
		GameObject panel = GameObject.Find("Panel");
		foreach(Transform tra in panel.GetComponentsInChildren(typeof(Transform), true)){
			// Keeps the panel and every object whose name contains "Loading" active and
			// deactivates the rest, including inactive ones reached through the true flag.
			if(tra.gameObject.name.Contains("Loading") || tra.gameObject == panel) tra.gameObject.SetActive(true);
			else tra.gameObject.SetActive(false);
		}
		
		Application.LoadLevel(sceneName);
	}
}
