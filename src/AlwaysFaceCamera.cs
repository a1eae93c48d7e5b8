/*
 * Each frame turns this object's forward axis toward the main camera, using the camera's up as the
 * up vector.
 */
using UnityEngine;

public class AlwaysFaceCamera : MonoBehaviour {
    Transform mainCamera;
    public bool lockY = false;

	// Use this for initialization
	void Start ()
    {
        mainCamera = Camera.mainCamera.transform;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // With lockY, the object's own up axis is kept, so it only turns around that axis to face
        // the camera.
        if (!lockY)
        {
            transform.LookAt(mainCamera, Camera.mainCamera.transform.up);
        }
        else
        {
            Vector3 projMainC = EraserForAnnotation.ProjectQintoAB(transform.position, transform.position + transform.up, Camera.mainCamera.transform.position);
            Vector3 mainCVec = projMainC - transform.position;

            transform.LookAt(mainCamera.position - mainCVec, transform.up);
        }
	}
}
