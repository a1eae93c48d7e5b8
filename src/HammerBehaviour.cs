/*
 * Runs the hammer throw as a small state machine. LaunchHammer plays the wind-up clip with the
 * attached hammer shown; 9.4 seconds later, EndLaunching swaps in the free hammer, seeds vX and vY
 * from the launch angle, and pulls the camera back. While Launched, Update moves the free hammer
 * by its velocity and adds particularGravity to vY every frame. StartToRotate plays a start clip
 * and, after 5.8 seconds, a spin clip, both timed by period. Both entry points cancel pending
 * coroutines first, and HammerCollider ends a flight by clearing state and velocity.
 */
using UnityEngine;
using System.Collections;

public class HammerBehaviour : MonoBehaviour {
	public enum HammerState{
		Idle,
		Launching,
		Launched,
		StartingToSpin,
		Spinning
	}
	// Use this for initialization
	void Start () {
		// Nothing plays until LaunchHammer or StartToRotate picks a clip.
		animatedObject.GetComponent<Animation>().playAutomatically = false;
		animatedObject.GetComponent<Animation>().Stop();
	}

	public GameObject animatedObject;
	public GameObject dasHammer;
	/// <summary>
	/// Holds the free hammer's starting pose; each launch copies its position, rotation and scale.
	/// </summary>
	public GameObject dasHammerOriginalTransform;
	public GameObject attachedHammer;
	public PathTracer pathTracer;

	float dt;
	public float vX, vY;

	public HammerState currentState = HammerState.Idle;
	public HammerController controller;
	public float initialVelocity;
	public float particularGravity = 0.005f;
	// Update is called once per frame
	void Update () {
		if(currentState == HammerState.Launched) {
			// The hammer is turned by the velocity's angle, then moved along its local -Y by the
			// speed. This happens per frame, not scaled by time. Example: vX=0.3 and vY=0.4 move
			// it 0.5 units each frame.
			float angle = Mathf.Atan2(vY, vX);
			dasHammer.transform.eulerAngles = new Vector3(dasHammer.transform.eulerAngles.x,
			                                             dasHammer.transform.eulerAngles.y,
			                                             Mathf.Rad2Deg*(-Mathf.PI/2 + angle)); 
			dasHammer.transform.Translate(0, -Mathf.Sqrt(vX*vX + vY*vY), 0);
			vY += particularGravity;
		} else if(currentState == HammerState.StartingToSpin) {
		}
	}

	public void LaunchHammer() {
		// A launch or spin still waiting from an earlier press would fire over this one.
		StopAllCoroutines();
		animatedObject.GetComponent<Animation>().Play("Take 001");
		currentState = HammerState.Launching;
		// Gravity is restored here because a collision may have set it to zero.
		particularGravity = 0.005f;
		dasHammer.transform.position = dasHammerOriginalTransform.transform.position;
		dasHammer.transform.rotation = dasHammerOriginalTransform.transform.rotation;
		dasHammer.transform.localScale = dasHammerOriginalTransform.transform.localScale;
		dasHammer.SetActive(false);
		attachedHammer.SetActive(true);
		StartCoroutine(EndLaunching());
		CameraHover cameraHover = Camera.main.gameObject.GetComponent<CameraHover>();
		cameraHover.distance = 8;
		Camera.main.transform.eulerAngles = new Vector3(12, 15, 0);
		pathTracer.Clear();
	}

	IEnumerator EndLaunching() {
		yield return new WaitForSeconds(9.4f);
		dasHammer.SetActive(true);
		attachedHammer.SetActive(false);

		// controller.angle is negated before use. Example: angle 0 gives vX = initialVelocity and
		// vY = 0; angle 90 gives vX ≈ 0 and vY = -initialVelocity.
		vX = initialVelocity*Mathf.Cos(-controller.angle*Mathf.Deg2Rad);
		vY = initialVelocity*Mathf.Sin(-controller.angle*Mathf.Deg2Rad);
		currentState = HammerState.Launched;
		CameraHover hover = Camera.main.gameObject.GetComponent<CameraHover>();
		hover.maxDist = 90;
		hover.distance = 45;
	}

	public void StartToRotate(float period) {
		StopAllCoroutines();
		currentState = HammerState.StartingToSpin;
		animatedObject.GetComponent<Animation>().Play("Take 003");
		foreach(AnimationState state in animatedObject.gameObject.GetComponent<Animation>()) {
			// The speed is 1/period, so a period of 2 plays each clip at half speed.
			state.speed = 1/period;
		}
		StartCoroutine(JustRotate(period));
	}

	IEnumerator JustRotate(float period) {
		yield return new WaitForSeconds(5.8f);
		currentState = HammerState.Spinning;
		animatedObject.GetComponent<Animation>().Play("Take 002");
		foreach(AnimationState state in animatedObject.gameObject.GetComponent<Animation>()) {
			state.speed = 1/period;
		}
	}
}
