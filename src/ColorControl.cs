/*
 * Blends the current ColorMark's startColor toward endColor by the GetDeviation factor. The result
 * goes to the material's main color and to each listed color property the material has, while
 * listed properties it lacks are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorControl : Tween {

	public List<ColorMark> marks;

	// Use this for initialization
	void Start () {
		_marks = marks;
		base.Start ();
	}
	
	public override void Calculate () {
		// A factor of 0.25 from black to white gives grey 0.25.
		float percentage = GetDeviation();
		ColorMark mark = (ColorMark)currentMark;

		Color newColor = new Color(
			mark.startColor.r + (mark.endColor.r - mark.startColor.r) * percentage,
			mark.startColor.g + (mark.endColor.g - mark.startColor.g) * percentage,
			mark.startColor.b + (mark.endColor.b - mark.startColor.b) * percentage,
			mark.startColor.a + (mark.endColor.a - mark.startColor.a) * percentage
		);

		renderer.material.color = newColor;

		// support for animating additional color properties
		if (mark.properties.Count > 0) 
		{
			foreach (string property in mark.properties) {
				if (renderer.material.HasProperty(property))
				{
					renderer.material.SetColor(property, newColor);
				}
			}
		}
	}
	public override void Idle () {
		// Idle sets only the main color, leaving the extra properties at their last blended value.
		renderer.material.color = ((ColorMark)currentMark).endColor;
	}
}
