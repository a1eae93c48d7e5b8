/*
 * Sets every light to the current LightMark's intensity, blended from start to end by the
 * GetDeviation factor. Idle resets the lights to startIntensity, not to the end value.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightIntensityControl : Tween {

	public Light[] lights;
	public List<LightMark> marks;

	// Use this for initialization
	void Start () {
		_marks = marks;
		base.Start ();
	}
	
	public override void Calculate () {
		float percentage = GetDeviation();
		LightMark mark = (LightMark)currentMark;

		foreach (Light l in lights) {
			l.intensity = mark.startIntensity + (mark.endIntensity - mark.startIntensity) * percentage;
		}
	}
	public override void Idle () {
		LightMark mark = (LightMark)currentMark;
	    foreach (Light l in lights) {
			l.intensity = mark.startIntensity;
		}
	}
}
