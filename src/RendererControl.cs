using UnityEngine;
using System.Collections.Generic;

/*
 * With this Script, it is possible to assign time intervals in which the renderer of the object will be activated 
 * or deactivated.
 */
public class RendererControl : Tween {
	
	public List< RendererMark > marks; 
	
	void Start () {
		// Hands this component's marks to the base list before base.Start runs.
		_marks = marks;
		base.Start();
	}
	
	public override void Calculate(){
		// The renderer is switched on or off outright, since the mark holds no values to blend
		// between.
		gameObject.renderer.enabled = ( (RendererMark)currentMark ).rendererActive;
	}
	
	public override void Idle(){}
	
}
