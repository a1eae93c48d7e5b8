/*
 * Each frame integrates acceleration into velocity and velocity into distance, swaps animation
 * clip and waypoint radius around velocity 0.12, and moves the object forward along local z.
 */
using UnityEngine;

public class AthleteBehaviour : MonoBehaviour {
	
	private bool running = false;
	public float velocity;
	public float acceleration;
	public float space;

	public GameObject center;
	
	private SeekSteer ss;
	
	void Start () {
		ss = GetComponent<SeekSteer>();
	}
	
	void Update () {
		// Uses last frame's velocity, since velocity is updated afterwards.
		space = space + velocity*Time.deltaTime;
		
		velocity = velocity + acceleration* Time.deltaTime;
		
		// At exactly 0.12 neither branch fires, so the current state stays.
		if(velocity > 0.12f && !running){
			running = true;
			ss.waypointRadius = 0.8f;
			GetComponent<Animation>().Play("Atleta@CorridaVelocidade");
		}
		else if(velocity < 0.12f && running){
			running = false;
			ss.waypointRadius = 0.25f;
			GetComponent<Animation>().Play("Atleta@CorridaLenta");
		}
		foreach(AnimationState anim in gameObject.GetComponent<Animation>()){
			if(!running){
				anim.speed = velocity*13f;
			}
			else{
				anim.speed = velocity*6f;
			}
		}
		
		transform.Translate(new Vector3(0,0,velocity*30*Time.deltaTime));
	}
}
