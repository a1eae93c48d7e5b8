/*
 * Serializable tween mark storing whether objects should be active.
 */
using UnityEngine;

[System.Serializable]
public class ActiveControlMark : TweenMark {
	public bool goActive = false;
}
