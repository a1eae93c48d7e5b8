/*
 * Runs the periodic table lesson by changing overlays, pictures, the table and the camera whenever
 * a step is selected. Every step first makes all element labels visible. Steps 0 and 1 of lesson
 * 0, part 0 each show a single picture and hide everything else. Every other step hides the
 * pictures, shows the table and overlay 2, and moves the camera to camView. A second chain then
 * replaces the overlay choice for particular part and step pairs, so at most one of the eight
 * overlays ends up active. The other overrides do nothing.
 */
using UnityEngine;

public class TabelaPeriodicaQuimicaUniqueManager : UniqueLessonManager 
{
	public GameObject[] overlays;
	public GameObject[] pics;
	public GameObject table;
	public GameObject camView;
	public GameObject camDist;
	public SelectableObject[] elementLabels;
	public GameObject imgsSubMenu;

	protected override void Initialize ()
	{
		GameObject mainMenuBtn = GameObject.Find ("MainMenuBtn");
		// Renames the scene's MainMenuBtn at startup, so later lookups by the old name will not
		// find it.
		mainMenuBtn.name = "ModelosAtomicosBtn";
	}

	public override void ObjectWasSelected (SelectableObject obj)
	{
	}

	public override void StepWasSelected (int lesson, int part, int step)
	{
		Debug.Log ("Lesson: " + lesson + "; Part: " + part + "; Step: " + step);
		// All labels are shown first, and ShowOnly below may narrow that for the picture steps.
		foreach (SelectableObject obj in elementLabels) {
			selectManager.Show (obj);
		}
		if (lesson == 0 && part == 0 && step == 0) {
			overlays [0].SetActive(false);
			overlays [1].SetActive(false);
			overlays [2].SetActive(false);
			overlays [3].SetActive(false);
			overlays [4].SetActive(false);
			overlays [5].SetActive(false);
			overlays [6].SetActive(false);
			overlays [7].SetActive(false);
			table.SetActive(false);
			selectManager.ShowOnly(pics[0].GetComponent<SelectableObject>());
		} else if (lesson == 0 && part == 0 && step == 1) {
			overlays [0].SetActive(false);
			overlays [1].SetActive(false);
			overlays [2].SetActive(false);
			overlays [3].SetActive(false);
			overlays [4].SetActive(false);
			overlays [5].SetActive(false);
			overlays [6].SetActive(false);
			overlays [7].SetActive(false);
			table.SetActive(false);
			selectManager.ShowOnly(pics[1].GetComponent<SelectableObject>());
		} else {
			pics[0].SetActive(false);
			pics[1].SetActive(false);
			overlays [0].SetActive(false);
			overlays [1].SetActive(false);
			overlays [2].SetActive(true);
			overlays [3].SetActive(false);
			overlays [4].SetActive(false);
			overlays [5].SetActive(false);
			overlays [6].SetActive(false);
			overlays [7].SetActive(false);
			table.SetActive(true);
			// The zoom limit is the distance between the two marker objects. For example,
			// positions (0,0,0) and (0,0,-12) give 12, and the camera starts at that limit.
			cameraHover.maxDist = (camView.transform.position - camDist.transform.position).magnitude;
			cameraHover.distance = cameraHover.maxDist;
			cameraHover.MoveCameraToSpot(camView);
		}
		// Runs after the first chain and overrides its overlay settings. No case here matches
		// steps 0 and 1 of part 0, so their overlays stay off.
		if (lesson == 0 && part == 1 && step == 5) {
			overlays [0].SetActive(false);
			overlays [1].SetActive(false);
			overlays [2].SetActive(false);
			overlays [3].SetActive(false);
			overlays [4].SetActive(false);
			overlays [5].SetActive(true);
			overlays [6].SetActive(false);
			overlays [7].SetActive(false);
		} else if (lesson == 0 && part == 1 && step == 6) {
			overlays [0].SetActive(false);
			overlays [1].SetActive(false);
			overlays [2].SetActive(false);
			overlays [3].SetActive(false);
			overlays [4].SetActive(false);
			overlays [5].SetActive(false);
			overlays [6].SetActive(true);
			overlays [7].SetActive(false);
		} else if (lesson == 0 && part == 1 && step == 7) {
			overlays [0].SetActive(false);
			overlays [1].SetActive(false);
			overlays [2].SetActive(false);
			overlays [3].SetActive(false);
			overlays [4].SetActive(false);
			overlays [5].SetActive(false);
			overlays [6].SetActive(false);
			overlays [7].SetActive(true);
		} else if (lesson == 0 && part == 2 && step == 0){
			overlays [0].SetActive(false);
			overlays [1].SetActive(false);
			overlays [2].SetActive(true);
			overlays [3].SetActive(false);
			overlays [4].SetActive(false);
			overlays [5].SetActive(false);
			overlays [6].SetActive(false);
			overlays [7].SetActive(false);
		} else if (lesson == 0 && part == 2 && step == 1){
			// Steps 1 and 2 of part 2 both show overlay 0.
			overlays[0].SetActive(true);
			overlays [1].SetActive(false);
			overlays [2].SetActive(false);
			overlays [3].SetActive(false);
			overlays [4].SetActive(false);
			overlays [5].SetActive(false);
			overlays [6].SetActive(false);
			overlays [7].SetActive(false);
		} else if (lesson == 0 && part == 2 && step == 2){
			overlays [0].SetActive(true);
			overlays [1].SetActive(false);
			overlays [2].SetActive(false);
			overlays [3].SetActive(false);
			overlays [4].SetActive(false);
			overlays [5].SetActive(false);
			overlays [6].SetActive(false);
			overlays [7].SetActive(false);
		} else if (lesson == 0 && part == 3 && step == 0){
			overlays [0].SetActive(false);
			overlays [1].SetActive(true);
			overlays [2].SetActive(false);
			overlays [3].SetActive(false);
			overlays [4].SetActive(false);
			overlays [5].SetActive(false);
			overlays [6].SetActive(false);
			overlays [7].SetActive(false);
		} else if (lesson == 0 && part == 4 && step == 0){
			overlays [0].SetActive(false);
			overlays [1].SetActive(false);
			overlays [2].SetActive(false);
			overlays [3].SetActive(true);
			overlays [4].SetActive(false);
			overlays [5].SetActive(false);
			overlays [6].SetActive(false);
			overlays [7].SetActive(false);
		} else if (lesson == 0 && part == 5 && step == 0){
			overlays [0].SetActive(false);
			overlays [1].SetActive(false);
			overlays [2].SetActive(false);
			overlays [3].SetActive(false);
			overlays [4].SetActive(true);
			overlays [5].SetActive(false);
			overlays [6].SetActive(false);
			overlays [7].SetActive(false);
		} 
		// Logs the camera distance on every step, including steps that did not move the camera.
		Debug.Log ("Mag: " + cameraHover.distance);
	}
	
	public override void ExecuteUniqueAction (string name)
	{
	}
	
	public override void CrossSectionHasChanged (SelectableObject obj, bool showing)
	{
	}
		
	/// <summary>
	/// Camera input is never locked in this lesson.
	/// </summary>
	public override bool ShouldLockCameraInput ()
	{
		return false;
	}
}
