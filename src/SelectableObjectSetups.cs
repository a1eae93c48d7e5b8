using UnityEngine;

// stores the objects that should be activated when switching to detail
[System.Serializable]
public class DetailSetup{
	
	// the renderers we'll play with
	public Renderer[] objectsToHide;
	
	// the objects we'll activate
	public GameObject[] objectsToActivate;
	
}

// stores data for transparency itself
[System.Serializable]
public class TransparencySetup{
	
	// the alphable objects we should transfer
	public AlphableObject[] alphableObjects;
}

// stores data for an alphable object
[System.Serializable]
public class AlphableObject{
	
	// the materials for transparency and
	// non-transparency
	public Material alphaMaterial;
	/// <summary>
	/// SetTransparent puts alphaMaterial on every listed renderer when becoming transparent, and
	/// solidMaterial when turning back.
	/// </summary>
	public Material solidMaterial;
	
	// and the renderers we should switch materials for
	public Renderer[] objectsToSwitchMaterials;
}
