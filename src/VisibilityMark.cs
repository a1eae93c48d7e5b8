using UnityEngine;

/**************************************************
 * This is a special tween mark for VisibilityControl.
 * It adds two float attributes: start and end alpha.
 */

[System.Serializable]
public class VisibilityMark : TweenMark {
	
	// start and end transparency, 0 and 1
	public float startAlpha;
	/// <summary>
	/// Both values are written to material alpha unchanged, so keep them within 0 to 1.
	/// </summary>
	public float endAlpha;
}
