using UnityEngine;

/**************************************************
 * This is a special tween mark for TransformControl.
 * It adds two transform attributes: start and end transforms.
 */

[System.Serializable]
public class TransformMark : TweenMark {
	
	// where it starts
	public Transform startTransform;
	
	// where it ends
	public Transform endTransform;
}
