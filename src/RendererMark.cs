using UnityEngine;

/**************************************************
 * This is a special tween mark for RendererControl.
 * It adds a boolean attribute, dictating whether the renderer
 * is active or not.
 */

[System.Serializable]
public class RendererMark : TweenMark {
	
	// is it active?
	public bool rendererActive;
}
