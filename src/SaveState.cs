/*
 * Plain data for one saved scene: camera pose, the selected object, annotations, each selectable's
 * display flags and the lesson, part and step position.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveState {

	public SaveStateData data;

	/// <summary>
	/// As a struct, SaveStateData is copied on assignment, but its two lists are references shared
	/// by every copy.
	/// </summary>
	public struct SaveStateData{

		//Camera information
		public Vector3 cameraPosition;
		public Vector3 targetPosition;
		public Quaternion cameraRotation;
		public Quaternion targetRotation;
		public float cameraDistance;
		public string selectedObjectID;
		
		//Object information
		public List<SavedAnnotation> annotations;
		public List<SavedSelectedObject> selectables;
		
		public int currentLesson;
		public int currentPart;
		public int currentStep;
	}

}


public class SavedSelectedObject{
	public string objID;
	public string highlightColor;
	public bool highlighted;
	public bool showingDetail;
	public bool isTransparent;
	public bool active;
}
