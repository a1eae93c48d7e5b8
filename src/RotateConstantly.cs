using UnityEngine;

/******
 * Simple component that continually rotates its transform, with a
 * given speed, around a given axis.
 */
public class RotateConstantly : MonoBehaviour {
	
	// the rotation speed
	public float degreesPerSecond = 5.0f;
	
	// the rotation axis
	public Vector3 axis = Vector3.up;
	
	// Update is called once per frame
	void Update () {
		// Scaling by deltaTime keeps the turn rate independent of frame rate, and pivoting on its
		// own position spins it in place.
		transform.RotateAround(transform.position, axis, degreesPerSecond * Time.deltaTime);	
	}
}
