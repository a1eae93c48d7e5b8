/*
 * On contact, stops the hammer's flight by putting its HammerBehaviour back to Idle with zero
 * velocity and zero gravity, so Update no longer moves it.
 */
using UnityEngine;

public class HammerCollider : MonoBehaviour {
	private bool alreadyChangedDirectionOnThisContact;
	public HammerBehaviour parent;


	void OnCollisionEnter(Collision collision) {
		if(!alreadyChangedDirectionOnThisContact) {
			parent.currentState = HammerBehaviour.HammerState.Idle;
			parent.vX = 0;
			parent.vY = 0;
			parent.particularGravity = 0;
		}
	}

	void OnCollisionExit(Collision collisionInfo)
	{
		alreadyChangedDirectionOnThisContact = false;
	}
}
