using UnityEngine;
using System.Collections.Generic;

/*
 * This Script allow TransformMarks to be created. These marks are important in order to activate
 * the functions of the script TransformControl.
 * 
 * This Script also serves the purpose of modifying the Position, Rotation and Scale of the same object. 
 * To make this tween start and finish at a certain time, the mark must be defined that the next one to modify the object's Transform.
 */

public class TransformControl : Tween {
	
	public List< TransformMark > marks; 
	
	void Start () {

		
		_marks = marks;
		base.Start();
		
		// Each mark's ends are replaced with snapshots, so moving the original reference objects
		// later no longer changes the tween.
		foreach(TransformMark mark in marks){
			/*
			 * This snippet copies the start and end transforms to dummy objects,
			 * so the mark keeps its own copies of them.
			 * */
			GameObject dummyStart = new GameObject("DummyObjectHoldingAnImportantTransform");
			GameObject dummyEnd = new GameObject("DummyObjectHoldingAnImportantTransform");
			// The parent is set before the values, so world position and rotation match the
			// originals and localScale means the same under the shared parent.
			dummyStart.transform.parent = mark.startTransform.parent;
			dummyEnd.transform.parent = mark.endTransform.parent;
			
			dummyStart.transform.position = mark.startTransform.position;
			dummyStart.transform.eulerAngles = mark.startTransform.eulerAngles;
			dummyStart.transform.localScale = mark.startTransform.localScale;
			
			dummyEnd.transform.position = mark.endTransform.position;
			dummyEnd.transform.eulerAngles = mark.endTransform.eulerAngles;
			dummyEnd.transform.localScale = mark.endTransform.localScale;
			
			mark.startTransform = dummyStart.transform;
			mark.endTransform = dummyEnd.transform;
		}
	}
	
	public override void Calculate(){
		// Each component is start + (end − start) × f. Example: start x 2, end x 6 and f 0.25 give
		// x 3.
		float f = GetDeviation();

		//Passing from starttransform to endtransform of the mark
		Vector3 lerpedPosition = new Vector3(
			( (TransformMark)currentMark ).startTransform.position.x + ( ( (TransformMark)currentMark ).endTransform.position.x - ( (TransformMark)currentMark ).startTransform.position.x ) * f,
			( (TransformMark)currentMark ).startTransform.position.y + ( ( (TransformMark)currentMark ).endTransform.position.y - ( (TransformMark)currentMark ).startTransform.position.y ) * f,
			( (TransformMark)currentMark ).startTransform.position.z + ( ( (TransformMark)currentMark ).endTransform.position.z - ( (TransformMark)currentMark ).startTransform.position.z ) * f
		 );

		//Same as position
		Vector3 lerpedRotation = new Vector3(
			( (TransformMark)currentMark ).startTransform.eulerAngles.x + ( ( (TransformMark)currentMark ).endTransform.eulerAngles.x - ( (TransformMark)currentMark ).startTransform.eulerAngles.x ) * f,
			( (TransformMark)currentMark ).startTransform.eulerAngles.y + ( ( (TransformMark)currentMark ).endTransform.eulerAngles.y - ( (TransformMark)currentMark ).startTransform.eulerAngles.y ) * f,
			( (TransformMark)currentMark ).startTransform.eulerAngles.z + ( ( (TransformMark)currentMark ).endTransform.eulerAngles.z - ( (TransformMark)currentMark ).startTransform.eulerAngles.z ) * f
		);

		//Same as position
		Vector3 lerpedScale = new Vector3(
			( (TransformMark)currentMark ).startTransform.localScale.x + ( ( (TransformMark)currentMark ).endTransform.localScale.x - ( (TransformMark)currentMark ).startTransform.localScale.x ) * f,
			( (TransformMark)currentMark ).startTransform.localScale.y + ( ( (TransformMark)currentMark ).endTransform.localScale.y - ( (TransformMark)currentMark ).startTransform.localScale.y ) * f,
			( (TransformMark)currentMark ).startTransform.localScale.z + ( ( (TransformMark)currentMark ).endTransform.localScale.z - ( (TransformMark)currentMark ).startTransform.localScale.z ) * f
		);

		transform.position = lerpedPosition;

		// Angles are interpolated one by one without wrapping. Going from 350 to 10 degrees turns
		// back through 340 degrees, not forward through 20.
		transform.eulerAngles = lerpedRotation;

		// Scale is local, while position and rotation are in world space.
		transform.localScale = lerpedScale;	
	}
	
	/// <summary>
	/// Between marks the object stays wherever the last Calculate left it.
	/// </summary>
	public override void Idle(){
		
	}
	
}
