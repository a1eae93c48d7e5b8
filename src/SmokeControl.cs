/*
 * Tween that turns particle emission on in Calculate and off in Idle; emission starts disabled
 * once base setup has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmokeControl : Tween {

	public List< SmokeMark > marks; 
	
	void Start () {
		_marks = marks;
		base.Start();
		
		gameObject.GetComponent<ParticleSystem>().enableEmission = false;
	}
	
	public override void Calculate(){
		gameObject.GetComponent<ParticleSystem>().enableEmission = true;
	}
	
	public override void Idle(){
		// Writes only while emitting, skipping redundant sets.
		if(gameObject.GetComponent<ParticleSystem>().enableEmission == true){
			gameObject.GetComponent<ParticleSystem>().enableEmission = false;
		}
	}
	
}
