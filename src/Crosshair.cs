/*
 * Draws a three-axis crosshair on the camera's current target. Show builds a child object of the
 * target that holds three LineRenderers along world forward, up and right, in translucent red,
 * green and blue. FixedUpdate keeps their width and endpoints following the target's position and
 * CameraHover.distance. Hide destroys the object, and OnDestroy frees the materials. Show does
 * nothing while a crosshair exists, so calling it again after Hide picks up a new target.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour {
	
	private GameObject crosshair;
	private Transform target;
	private CameraHover cameraHover;

	private LineRenderer lr1, lr2, lr3;
	private Material red, green, blue;

	public void Show() {

		// The crosshair is a child of the target, so it is destroyed along with it; this check
		// then sees null and Show rebuilds it.
		if(crosshair != null)
			return;

		crosshair = new GameObject("Crosshair");
		cameraHover = gameObject.GetComponent<CameraHover>();
		target = cameraHover.GetTarget().transform;

		crosshair.transform.parent = target;
		GameObject line1 = new GameObject("line1");
		GameObject line2 = new GameObject("line2");
		GameObject line3 = new GameObject("line3");

		line1.transform.parent = crosshair.transform;
		line2.transform.parent = crosshair.transform;
		line3.transform.parent = crosshair.transform;

		// The last crosshair's materials, hidden or gone with its target, are released here.
		Destroy(red);
		Destroy(green);
		Destroy(blue);
		red = new Material(Shader.Find("Transparent/Cutout/Soft Edge Unlit"));
		red.color = new Color(1, 0, 0, 0.2f);
		green = new Material(Shader.Find("Transparent/Cutout/Soft Edge Unlit"));
		green.color = new Color(0, 1, 0, 0.2f);
		blue = new Material(Shader.Find("Transparent/Cutout/Soft Edge Unlit"));
		blue.color = new Color(0, 0, 1, 0.2f);

		lr1 = line1.AddComponent<LineRenderer>();
		lr2 = line2.AddComponent<LineRenderer>();
		lr3 = line3.AddComponent<LineRenderer>();

		lr1.material = red;
		lr2.material = green;
		lr3.material = blue;
		
		// Width and arm length both scale with camera distance. At distance 50 the lines are 0.2
		// wide and each arm reaches 10 units either side of the target.
		float w = (cameraHover.distance*0.004f);
		lr1.SetWidth(w, w);
		lr2.SetWidth(w, w);
		lr3.SetWidth(w, w);

		lr1.SetVertexCount(2);
		lr1.SetPosition(0, target.position + Vector3.forward*cameraHover.distance/5);
		lr1.SetPosition(1, target.position - Vector3.forward*cameraHover.distance/5);

		lr2.SetVertexCount(2);
		lr2.SetPosition(0, target.position + Vector3.up*cameraHover.distance/5);
		lr2.SetPosition(1, target.position - Vector3.up*cameraHover.distance/5);

		lr3.SetVertexCount(2);
		lr3.SetPosition(0, target.position + Vector3.right*cameraHover.distance/5);
		lr3.SetPosition(1, target.position - Vector3.right*cameraHover.distance/5);
	}

	void FixedUpdate() {

		if(crosshair == null)
			return;

		// This repeats every physics step so the lines follow a moving target and a zooming
		// camera; the vertex counts set in Show are kept.
		float w = (cameraHover.distance*0.004f);
		lr1.SetWidth(w, w);
		lr2.SetWidth(w, w);
		lr3.SetWidth(w, w);

		lr1.SetPosition(0, target.position + Vector3.forward*cameraHover.distance/5);
		lr1.SetPosition(1, target.position - Vector3.forward*cameraHover.distance/5);
		lr2.SetPosition(0, target.position + Vector3.up*cameraHover.distance/5);
		lr2.SetPosition(1, target.position - Vector3.up*cameraHover.distance/5);
		lr3.SetPosition(0, target.position + Vector3.right*cameraHover.distance/5);
		lr3.SetPosition(1, target.position - Vector3.right*cameraHover.distance/5);

	}

	public void Hide() {

		if(crosshair != null) {
			Destroy(crosshair);
			crosshair = null;
		}

	}

	void OnDestroy() {
		Destroy(red);
		Destroy(green);
		Destroy(blue);
	}
}
