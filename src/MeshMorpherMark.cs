using UnityEngine;

/**************************************************
 * This is a special tween mark for MeshMorpherControl.
 * It adds two int attributes: start and end mesh indexes.
 */

[System.Serializable]
public class MeshMorpherMark : TweenMark {
	
	// the index of the initial mesh
	public int startMesh;
	
	// the index of the final mesh
	public int endMesh;
}
