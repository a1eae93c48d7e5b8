/*
 * Routes a click to one of two lesson managers on the UniqueLessonManager object, choosing the
 * action by this GameObject's name; any other name does nothing.
 */
using UnityEngine;

public class FisicaMecanicaCallSelectManager : MonoBehaviour {

	movimento_retilineoUniqueManager MRmanager;
	movimento_obliquoUniqueManager MOmanager;

	void Start () {
		MRmanager = GameObject.Find("UniqueLessonManager").GetComponent<movimento_retilineoUniqueManager>();
		MOmanager = GameObject.Find("UniqueLessonManager").GetComponent<movimento_obliquoUniqueManager>();
	}

	private void OnClick() {
		if(name == "SpeedBtn1")
			MRmanager.DecreaseAccel();
		else if(name == "SpeedBtn2")
			MRmanager.IncreaseAccel();
		else if(name == "LaunchButton")
			MOmanager.Launch();
		else if(name == "SpinButton")
			MOmanager.JustRotate();

	}

}
