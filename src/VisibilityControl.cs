using UnityEngine;
using System.Collections.Generic;

/*
 * This Script allow VisibilityMarks to be created. These marks are important in order to activate
 * the functions of the script VisibilityControl.
 * 
 * This Script also serves the purpose of fading the visibility of the same object. To make this tween 
 * start and finish at a certain time, the mark must be defined that the next one to modify the object's visibility.
 */

public class VisibilityControl : Tween {
	
	public List< VisibilityMark > marks; 
	
	void Start () {
		_marks = marks;
		base.Start();
	}
	
	public override void Calculate(){
		float f = GetDeviation();
		
		Color col = renderer.material.color;
		// Example: start 1, end 0 and f 0.5 give alpha 0.5. The colour channels are kept.
		col.a = ( (VisibilityMark)currentMark ).startAlpha + ( ( (VisibilityMark)currentMark ).endAlpha - ( (VisibilityMark)currentMark ).startAlpha ) * f; 
		renderer.material.color = col;
	}
	
	public override void Idle(){
		Color col = renderer.material.color;
		// Between marks the alpha holds at the current mark's end value.
		col.a = ((VisibilityMark)currentMark).endAlpha;
		renderer.material.color = col;
	}
}
