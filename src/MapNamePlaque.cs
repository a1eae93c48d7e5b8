using UnityEngine;

public class MapNamePlaque : MonoBehaviour {
    UILabel label;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
