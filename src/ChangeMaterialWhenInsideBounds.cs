/*
 * Each frame, sets the object's material to that of any region whose box colliders contain its
 * position, and optionally gives the same material to its PathTracer; when several regions match,
 * the last one checked wins.
 */
using UnityEngine;

public class ChangeMaterialWhenInsideBounds : MonoBehaviour {

	public Region[] regions;
	public bool changePathTracerColor;

	// Update is called once per frame
	void Update () {

		for(int i = 0; i < regions.Length; ++i) {
			for(int j = 0; j < regions[i].bounds.Length; ++j) {
				if(regions[i].bounds[j].bounds.Contains(gameObject.transform.position)) {
					if(gameObject.renderer != null) {
						gameObject.renderer.material = regions[i].mat;
					}
					if(changePathTracerColor) {
						gameObject.GetComponent<PathTracer>().SetTraceMaterial(regions[i].mat);
					}
				}
			}
		}
	
	}
}
/// <summary>
/// Serializable so regions can be filled in the Inspector; a region is the union of its boxes.
/// </summary>
[System.Serializable]
public class Region {

	public BoxCollider[] bounds;
	public Material mat;

}
