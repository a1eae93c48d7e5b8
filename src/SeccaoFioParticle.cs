/*
 * Tween that sets its renderer's visibility from the current mark's flag, unless it overlaps a
 * listed cube.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeccaoFioParticle : Tween {
	
	public List< SeccaoParticleMark > marks; 
	public bool emitInsideBounds;

	public List<GameObject> cube;
	
	void Start () {
		_marks = marks;
		base.Start();
	}
	
	public override void Calculate(){
		foreach(GameObject c in cube){
			// When emitInsideBounds is false, any overlap hides the renderer and skips the mark.
			if(gameObject.renderer.bounds.Intersects(c.renderer.bounds) && emitInsideBounds == false){
				gameObject.renderer.enabled = false;
				return;
			}

		}
		gameObject.renderer.enabled = ( (SeccaoParticleMark)currentMark ).rendererActive;
		
	}
	
	public override void Idle(){}
	
}
