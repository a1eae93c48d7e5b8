/*
 * Orbits the camera around objectToFollow in LateUpdate. Mouse movement changes yaw and pitch, the
 * scroll wheel changes distance, and the camera is placed that far back along the rotated view.
 * Pitch is clamped to orbitYMinLimit..orbitYMaxLimit and distance to
 * orbitDistanceMin..orbitDistanceMax. Start seeds yaw and pitch from the camera's current
 * rotation, so the first frame does not jump. Two or three touches also change the distance.
 */
using UnityEngine;
[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]

public class CameraOrbit : MonoBehaviour {

public Transform objectToFollow;
private float orbitX;
private float orbitY;

public float orbitDistance = 5.0f;
public float orbitXSpeed = 120.0f;
public float orbitYSpeed = 120.0f;

public float orbitYMinLimit = -20f;
public float orbitYMaxLimit = 80f;

public float orbitDistanceMin = .5f;
public float orbitDistanceMax = 15f;


void Start () 
{
  Vector3 angles = transform.eulerAngles;
  orbitX = angles.y;
  orbitY = angles.x;
  

  // Make the rigid body not change rotation
  if (rigidbody)
    rigidbody.freezeRotation = true;
}
 
void LateUpdate () 
{
  if(objectToFollow)
  {
    // Yaw change is multiplied by orbitDistance, so the same mouse move turns twice as far at
    // distance 10 as at 5. The 0.02 is a fixed factor, not frame time.
    orbitX += Input.GetAxis("Mouse X") * orbitXSpeed * orbitDistance * 0.02f;
    orbitY -= Input.GetAxis("Mouse Y") * orbitYSpeed * 0.02f;
    orbitY = ClampAngle(orbitY, orbitYMinLimit, orbitYMaxLimit);
    Quaternion rotation = Quaternion.Euler(orbitY, orbitX, 0);
    // Each scroll unit moves 50 units, then the value is clamped. Example: distance 5 and scroll
    // 0.1 give 0, which is clamped up to 0.5.
    orbitDistance = Mathf.Clamp(orbitDistance - Input.GetAxis("Mouse ScrollWheel") * 50, orbitDistanceMin, orbitDistanceMax);
    RaycastHit hit;
    // Geometry between target and camera brings the distance in to the hit, no nearer than
    // orbitDistanceMin; the result carries into the next frame.
    if (Physics.Linecast(objectToFollow.position, transform.position, out hit))
      orbitDistance = Mathf.Clamp(hit.distance, orbitDistanceMin, orbitDistance);
    
    Vector3 negDistance = new Vector3(0, 0, -orbitDistance);
    // The camera sits orbitDistance behind the target along the rotation's forward axis.
    Vector3 position = rotation * negDistance + objectToFollow.position;
        
    transform.rotation = rotation;
    transform.position = position;
  }
		
		// Touch zoom runs even without a target. Two touches widen the distance and three touches
		// narrow it, both at 3 units per second, and the change shows in the next frame's
		// placement.
		if(Input.touchCount == 2) {
			orbitDistance += Time.deltaTime * 3;
			if(orbitDistance > orbitDistanceMax) {
				orbitDistance = orbitDistanceMax;
			}
		}
		
		if(Input.touchCount == 3) {
			orbitDistance -= Time.deltaTime * 3;
			if(orbitDistance < orbitDistanceMin) {
				orbitDistance = orbitDistanceMin;
			}
		}
}

/// <summary>
/// Only one wrap of 360 is applied before clamping. Example: -370 becomes -10, which lies inside
/// -20..80.
/// </summary>
public static float ClampAngle(float angle, float min, float max)
{
  if (angle < -360)
    angle += 360;
  if (angle > 360)
    angle -= 360;
  return Mathf.Clamp(angle, min, max);
}

}
