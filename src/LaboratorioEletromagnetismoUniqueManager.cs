/*
 * Runs a table of lab experiments for a set of lessons. Each lesson step selects one experiment
 * through the select manager, starts a named part of its AnimatorControl animation, and may switch
 * on coloured highlights. Initialize narrows camera zoom and places experiment 0 on the table,
 * paused. Selecting an experiment hides the other experiments and every detail object, while
 * selecting anything else limits camera angles around a SceneCenter object. The experiments,
 * details and highlights lists are read by fixed index, so their order in the inspector decides
 * which object each step touches.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaboratorioEletromagnetismoUniqueManager : UniqueLessonManager {

	/// <summary>
	/// Indexed 0 to 3 by the step handler; each entry needs an AnimatorControl on its GameObject.
	/// </summary>
	public List<SelectableObject> experiments;
	public List<SelectableObject> details;
	/// <summary>
	/// Indexed 0 to 14: 0-3 for lesson 0 step 0, 4-6 for lesson 1 part 0 step 1, 7-11 for lesson 1
	/// part 2 step 0, and 12-14 for lesson 2 part 3 step 0.
	/// </summary>
	public List<SelectableObject> highlights;

	protected override void Initialize () {
		cameraHover.maxDist = 1.6f;
		SetExperimentOnTable(0);
		// Pausing right after SetExperimentOnTable's Play holds experiment 0 near its start
		// instead of letting it run.
		experiments[0].gameObject.GetComponent<AnimatorControl>().Pause();
	}

	public override void ObjectWasSelected (SelectableObject obj) {
		// Matching is by reference; on a match the method returns early, so the camera limits
		// below are skipped.
		foreach (SelectableObject exp in experiments) {
			if(exp == obj) {
				foreach (SelectableObject exp2 in experiments) {
					if(exp2 != exp)
						exp2.gameObject.SetActive(false);
				}
				foreach(SelectableObject detal in details){
					detal.gameObject.SetActive(false);
				}
				return;
			}
		}
		// Reached only when obj is not an experiment; SceneCenter is created if absent so
		// LimitCameraAngles always gets a transform.
		GameObject center = GameObject.Find("SceneCenter");
		if(center == null) center = new GameObject("SceneCenter");
		cameraHover.LimitCameraAngles(0,360,-5,70,center.transform);
	}

	public override void StepWasSelected (int lesson, int part, int step) {
		// Every highlight is cleared first so colours from the previous step don't linger; the
		// chosen branch then re-enables only its own.
		foreach (SelectableObject hgh in highlights) {
			hgh.Highlight(false, string.Empty);
		}
		if(lesson == 0 ) {
			if(part == 0) {
				if(step == 0){
					SetExperimentOnTable(0);
					// Unlike step 1, step 0 pauses again after restarting, so the experiment stays
					// still while the four highlights are shown.
					experiments[0].gameObject.GetComponent<AnimatorControl>().DelayedPause();

					highlights[0].Highlight(true, "yellow");
					highlights[1].Highlight(true, "blue");
					highlights[2].Highlight(true, "red");
					highlights[3].Highlight(true, "green");
				}
				else if(step == 1){
					SetExperimentOnTable(0);
				}
			}
		}
		else if(lesson == 1) {
			if(part == 0) {
				if(step == 0){
					selectManager.Select(experiments[1]);
					// Steps 0 to 2 all replay from TurningOn; steps 0 and 1 then pause, while step
					// 2 lets the animation run.
					experiments[1].gameObject.GetComponent<AnimatorControl>().PlayWholeAnimationFromPart("TurningOn");
					experiments[1].gameObject.GetComponent<AnimatorControl>().DelayedPause();
				}
				else if(step == 1){
					selectManager.Select(experiments[1]);
					experiments[1].gameObject.GetComponent<AnimatorControl>().PlayWholeAnimationFromPart("TurningOn");
					experiments[1].gameObject.GetComponent<AnimatorControl>().DelayedPause();

					highlights[4].Highlight(true, "blue");
					highlights[5].Highlight(true, "red");
					highlights[6].Highlight(true, "green");
				}
				else if(step == 2){
					selectManager.Select(experiments[1]);
					experiments[1].gameObject.GetComponent<AnimatorControl>().PlayWholeAnimationFromPart("TurningOn");
				}
				else if(step == 3){
					// Step 3 restarts experiment 1, jumps to its Loop part and moves the selection
					// on to details[0].
					SetExperimentOnTable(1);
					experiments[1].gameObject.GetComponent<AnimatorControl>().PlayAnimationPart("Loop");

					selectManager.Select(details[0]);
				}
			}
			else if(part == 2) {
				if(step == 0){
					selectManager.Select(experiments[2]);
					experiments[2].gameObject.GetComponent<AnimatorControl>().PlayWholeAnimationFromPart("Start");
					experiments[2].gameObject.GetComponent<AnimatorControl>().DelayedPause();

					highlights[7].Highlight(true, "yellow");
					highlights[8].Highlight(true, "purple");
					highlights[9].Highlight(true, "green");
					highlights[10].Highlight(true, "red");
					highlights[11].Highlight(true, "blue");
				}
				else if(step == 1){
					selectManager.Select(experiments[2]);
					experiments[2].gameObject.GetComponent<AnimatorControl>().PlayWholeAnimationFromPart("Start");
				}
				else if(step == 2){
					selectManager.Select(experiments[2]);
					experiments[2].gameObject.GetComponent<AnimatorControl>().PlayWholeAnimationFromPart("Start");
					// baciaEletrolise is looked up by name on each call, so it must exist and
					// carry a SelectableObject.
					selectManager.Select(GameObject.Find("baciaEletrolise").GetComponent<SelectableObject>());
				}
			}
		}
		else if(lesson == 2) {
			// Only part 3 is handled in lesson 2; other parts just clear highlights.
			if(part == 3) {
				if(step == 0){
					selectManager.Select(experiments[3]);
					experiments[3].gameObject.GetComponent<AnimatorControl>().PlayAnimationPart("StartLoop");
					experiments[3].gameObject.GetComponent<AnimatorControl>().DelayedPause();

					highlights[12].Highlight(true, "red");
					highlights[13].Highlight(true, "green");
					highlights[14].Highlight(true, "blue");
				}
				else if(step == 1){
					selectManager.Select(experiments[3]);
					experiments[3].gameObject.GetComponent<AnimatorControl>().PlayAnimationPart("StartLoop");
				}
				else if(step == 2){
					selectManager.Select(experiments[3]);
					experiments[3].gameObject.GetComponent<AnimatorControl>().PlayAnimationPart("MagnetMove");
				}
				else if(step == 3){
					selectManager.Select(experiments[3]);
					experiments[3].gameObject.GetComponent<AnimatorControl>().PlayAnimationPart("SlowMoLoop");
					// Besides the slow loop, this step points the camera at the object named
					// FioMotor.
					cameraHover.LookAtSelectableObject(GameObject.Find("FioMotor").GetComponent<SelectableObject>());
				}
				else if(step == 4){
					selectManager.Select(experiments[3]);
					experiments[3].gameObject.GetComponent<AnimatorControl>().PlayAnimationPart("LoopFinal");
				}
			}
		}
	}

    /// <summary>
    /// Selects the experiment, seeks its animation to normalized time 0.001 (just past the start)
    /// and plays it; callers that want it still add their own pause call.
    /// </summary>
    void SetExperimentOnTable (int exp) {
    	selectManager.Select(experiments[exp]);
    	experiments[exp].gameObject.GetComponent<AnimatorControl>().PlayAnimationAtNormalizedTime(0.001f);
    	experiments[exp].gameObject.GetComponent<AnimatorControl>().Play();
    }
}
