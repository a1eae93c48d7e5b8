/*
 * Lets the UIAnchor run for two Update calls, then disables both it and this script.
 */
using UnityEngine;

public class ShutOffAnchorAfterStart : MonoBehaviour {

	int times;

	void Update () {
		if(times < 2) {
			times++;
			return;
		}

		UIAnchor anchor = gameObject.GetComponent<UIAnchor>();

		if(anchor != null)
			anchor.enabled = false;

		this.enabled = false;
	}
}
