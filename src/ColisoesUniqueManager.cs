/*
 * Drives the snooker lesson scene by turning lesson steps into snooker situations. StepWasSelected
 * maps steps 0 to 9 of lesson 0, part 0, onto the situation with the same index on the
 * SnookerBehaviour, always in the pt language. The other UniqueLessonManager hooks are empty, so
 * selection, unique actions and cross-section changes do nothing here.
 */
using UnityEngine;

public class ColisoesUniqueManager : UniqueLessonManager {

	public GameObject target;
	/// <summary>
	/// Receives every situation change, so it must be assigned in the scene because StepWasSelected
	/// dereferences it without a check.
	/// </summary>
	public SnookerBehaviour snooker;

	protected override void Initialize () {
	}

	public override void ObjectWasSelected (SelectableObject obj) {
	}

	/// <summary>
	/// Each branch passes the step number itself as the situation index, so step 3 selects
	/// situation 3; any other lesson, part or step, such as step 10, changes nothing.
	/// </summary>
	public override void StepWasSelected (int lesson, int part, int step) {
		if(lesson == 0 && part == 0 && step == 0) {
			snooker.SelectSituation(0, SnookerBehaviour.language.pt);
		}
		else if(lesson == 0 && part == 0 && step == 1) {
			snooker.SelectSituation(1, SnookerBehaviour.language.pt);
		}
		else if(lesson == 0 && part == 0 && step == 2) {
			snooker.SelectSituation(2, SnookerBehaviour.language.pt);
		}
		else if(lesson == 0 && part == 0 && step == 3) {
			snooker.SelectSituation(3, SnookerBehaviour.language.pt);
		}
		else if(lesson == 0 && part == 0 && step == 4) {
			snooker.SelectSituation(4, SnookerBehaviour.language.pt);
		}
		else if(lesson == 0 && part == 0 && step == 5) {
			snooker.SelectSituation(5, SnookerBehaviour.language.pt);
		}
		else if(lesson == 0 && part == 0 && step == 6) {
			snooker.SelectSituation(6, SnookerBehaviour.language.pt);
		}
		else if(lesson == 0 && part == 0 && step == 7) {
			snooker.SelectSituation(7, SnookerBehaviour.language.pt);
		}
		else if(lesson == 0 && part == 0 && step == 8) {
			snooker.SelectSituation(8, SnookerBehaviour.language.pt);
		}
		else if(lesson == 0 && part == 0 && step == 9) {
			snooker.SelectSituation(9, SnookerBehaviour.language.pt);
		}
	}

	public override void ExecuteUniqueAction(string name){
	}

	public override void CrossSectionHasChanged (SelectableObject obj, bool showing) {
		
	}

	void Update () {
		
	}
}
