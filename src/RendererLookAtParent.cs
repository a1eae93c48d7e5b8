/*
 * Each frame, copies the parent renderer's enabled state onto this renderer.
 */
using UnityEngine;

public class RendererLookAtParent : MonoBehaviour {

	void Update () {
		renderer.enabled = transform.parent.renderer.enabled;
	}
}
