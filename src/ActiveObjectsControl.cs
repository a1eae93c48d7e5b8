/*
 * Keeps every GameObject in childrenToControl active or inactive to match the current
 * ActiveControlMark's goActive. Idle changes nothing, so the objects keep their last state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveObjectsControl : Tween
{
	public GameObject[] childrenToControl;
	public List<ActiveControlMark> marks;
	private bool firstPassDone = false;
	private bool lastPassValue = false;

	// Use this for initialization
	void Start ()
	{
		_marks = marks;
		base.Start ();
	}

	public override void Calculate () {
		ActiveControlMark mark = (ActiveControlMark)currentMark;
		// SetActive runs only on the first pass or when goActive changes, not on every Calculate.
		if (!firstPassDone || mark.goActive != lastPassValue)
		{
			firstPassDone = true;
			foreach(GameObject go in childrenToControl)
			{
				go.SetActive(mark.goActive);
			}
			lastPassValue = mark.goActive;
		}
	}

	public override void Idle () {
	}
}
