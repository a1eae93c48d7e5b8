/*
 * Manages a boat-and-wind vector scene in which the boatState chosen per step decides how Update
 * constrains the camera each frame. In lesson 0 part 0, step 0 attaches the camera target to the
 * boat in Projection mode, while steps 1 to 3 detach it and move the camera to one of three preset
 * spots in Idle mode. Lesson 0 part 1 step 1 reattaches to the boat in Sum mode and shows the
 * resultant wind arrow. SetBoatAngle and SetWindAngle are public setters for boat yaw and wind
 * angle, and Initialize logs a fixed list of episode paths and runs TempParser.Doit on each one.
 */
using UnityEngine;

public class VetorialUniqueManager : UniqueLessonManager {
	/// <summary>
	/// Sum clamps pitch and fixes yaw in Update, Projection and Sub only clamp pitch, and Idle
	/// leaves camera rotation untouched.
	/// </summary>
	public enum BoatVectorState {
		Projection,
		Sum,
		Sub,
		Idle
	};

	public BoatVectorState boatState = BoatVectorState.Idle;
	public GameObject target;
	public GameObject boatUI;
	public BoatBehaviour boat;
	public Wind wind;
	public Material[] materials;
	public Material axisMaterial;
	public BoatController boatController;
	public WindController windController;

	public GameObject [] veryImportantGameObjects;
	/// <summary>
	/// Parallel to veryImportantTargetPos: index i gives a camera spot and its target point, and
	/// their distance becomes both maxDist and distance for the step that uses i.
	/// </summary>
	public GameObject [] veryImportantCamPos;
	public GameObject [] veryImportantTargetPos;
	
	protected override void Initialize () {
		// The paths are processed in this order, each one logged before TempParser.Doit receives
		// it.
		string [] episodes = {
			"Historia/IdadeModerna",
			"Historia/IdadeAntiga",
			"Historia/IdadeContemporanea",
			"Historia/IdadeMedia"
		};

		foreach(string str in episodes ){
			Debug.Log(str);
			TempParser.Doit(str);
		}
	}

	public override void ObjectWasSelected (SelectableObject obj) {
	}

	public override void StepWasSelected (int lesson, int part, int step) {
		Debug.Log ("Lesson: "+lesson+"; Part: "+part+"; Step: "+step);

		if(lesson == 0 && part == 0 && step == 0) {
			boatUI.SetActive(false);
			target.transform.rotation = Quaternion.LookRotation(boat.transform.forward);
			target.transform.position = boat.transform.position;
			target.transform.parent = boat.transform;
			// Uses cameraHover.distance before it is reset to 15 below, so the ideal position is
			// based on whatever distance the camera had before.
			cameraHover.idealCameraPosition = target.transform.position + target.transform.forward * cameraHover.distance;
			cameraHover.transform.LookAt(target.transform);
			cameraHover.maxDist = 30.0f;
			cameraHover.minDist = 5.0f;
			cameraHover.distance = 15;
			boatState = BoatVectorState.Projection;
			wind.lr.material = wind.arrowMaterial;
			// Projection hides the resultant arrow and uses the plain arrow material; the Sum step
			// switches to auxiliary materials and shows the arrow again.
			wind.resultantArrow.SetActive(false);
		}
		else if(lesson == 0 && part == 0 && step == 1) {
			boatUI.SetActive(false);

			boatState = BoatVectorState.Idle;
			// Steps 1 to 3 differ only in the preset index they use: step 1 uses 2, step 2 uses 0
			// and step 3 uses 1.
			selectManager.Show(veryImportantGameObjects[2].GetComponent<SelectableObject>());
			selectManager.Show(veryImportantGameObjects[1].GetComponent<SelectableObject>());
			selectManager.Show(veryImportantGameObjects[0].GetComponent<SelectableObject>());
			// Detaching stops the target following the boat after an earlier Projection or Sum
			// step.
			target.transform.parent = null;
			// A camera spot 8 units from its target gives maxDist 8 and distance 8, with minDist
			// 0.5 below them.
			cameraHover.maxDist = (veryImportantCamPos[2].transform.position - veryImportantTargetPos[2].transform.position).magnitude;
			cameraHover.distance = (veryImportantCamPos[2].transform.position - veryImportantTargetPos[2].transform.position).magnitude;
			cameraHover.minDist = 0.5f;
			cameraHover.MoveCameraToSpot(veryImportantCamPos[2]);
		}
		else if(lesson == 0 && part == 0 && step == 2) {
			boatUI.SetActive(false);

			boatState = BoatVectorState.Idle;
			selectManager.Show(veryImportantGameObjects[2].GetComponent<SelectableObject>());
			selectManager.Show(veryImportantGameObjects[1].GetComponent<SelectableObject>());
			selectManager.Show(veryImportantGameObjects[0].GetComponent<SelectableObject>());
			target.transform.parent = null;
			cameraHover.maxDist = (veryImportantCamPos[0].transform.position - veryImportantTargetPos[0].transform.position).magnitude;
			cameraHover.distance = (veryImportantCamPos[0].transform.position - veryImportantTargetPos[0].transform.position).magnitude;
			cameraHover.minDist = 0.5f;
			cameraHover.MoveCameraToSpot(veryImportantCamPos[0]);
		}
		else if(lesson == 0 && part == 0 && step == 3) {
			boatUI.SetActive(false);

			boatState = BoatVectorState.Idle;
			selectManager.Show(veryImportantGameObjects[2].GetComponent<SelectableObject>());
			selectManager.Show(veryImportantGameObjects[1].GetComponent<SelectableObject>());
			selectManager.Show(veryImportantGameObjects[0].GetComponent<SelectableObject>());
			target.transform.parent = null;
			cameraHover.maxDist = (veryImportantCamPos[1].transform.position - veryImportantTargetPos[1].transform.position).magnitude;
			cameraHover.distance = (veryImportantCamPos[1].transform.position - veryImportantTargetPos[1].transform.position).magnitude;
			cameraHover.minDist = 0.5f;
			cameraHover.MoveCameraToSpot(veryImportantCamPos[1]);
		}
		else if(lesson == 0 && part == 1 && step == 1) {
			boatUI.SetActive(true);
			target.transform.rotation = Quaternion.LookRotation(boat.transform.forward);
			target.transform.position = boat.transform.position;
			target.transform.parent = boat.transform;
			cameraHover.idealCameraPosition = target.transform.position + target.transform.forward * cameraHover.distance;
			cameraHover.transform.LookAt(target.transform);
			cameraHover.maxDist = 30.0f;
			cameraHover.minDist = 5.0f;
			cameraHover.distance = 15;
			boatState = BoatVectorState.Sum;
			boat.lr2.material = boat.auxMaterial;
			wind.lr.material = wind.arrowAuxMaterial;
			wind.resultantArrow.SetActive(true);
		}
	}

	void Update () {
		// Pitch is clamped to 10..60, yaw is pinned to 90 and roll to 0. eulerAngles.x lies in
		// 0..360, so a pitch of 75 becomes 60, and a camera tilted up by 5 degrees reads as 355
		// and is also clamped to 60, not 10.
		if(boatState == BoatVectorState.Sum){
			cameraHover.transform.rotation = Quaternion.Euler(new Vector3(Mathf.Clamp(cameraHover.transform.rotation.eulerAngles.x, 10f, 60f), 90, 0));	
		}
		else if(boatState != BoatVectorState.Idle){
			// Keeps the current yaw and roll and only clamps pitch to 10..60.
			cameraHover.transform.rotation = Quaternion.Euler(new Vector3(Mathf.Clamp(cameraHover.transform.rotation.eulerAngles.x, 10f, 60f), cameraHover.transform.rotation.eulerAngles.y, cameraHover.transform.rotation.eulerAngles.z));
		}
	}

	/// <summary>
	/// Returns false for every step, so this lesson doesn't ask for camera input to be locked.
	/// </summary>
	public override bool ShouldLockCameraInput() {
		return false;
	}

	public override void ExecuteUniqueAction(string name){
	}

	public override void CrossSectionHasChanged (SelectableObject obj, bool showing) {
	}

	public void SetBoatAngle(float angle){
		// Sets an absolute yaw and resets any pitch or roll on the boat to zero.
		boat.transform.rotation = Quaternion.Euler(new Vector3(0, angle, 0));
	}

	public void SetWindAngle(float angle){
		// Only stores the angle on the Wind component; applying it is left to Wind.
		wind.angle = angle;
	}
}
