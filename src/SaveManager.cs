/*
 * Lists, saves, loads and deletes snapshots of the current topic's scene, kept as files under the
 * app's persistent data folder. UpdateFileList scans the topic's folder and keeps only files named
 * after the topic. It turns their time stamps into display text, sorts them by date and shows one
 * page, with Next and Prev entries that OnSelectionChange turns into page moves. SaveBtn, LoadBtn
 * and TrashBtn rebuild a file name from the shown entry by reversing that text change.
 * PersistSaveState gathers camera, topic step, object states and annotations into a SaveState;
 * LoadSaveState rebuilds the same names and hierarchy from one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class SaveManager : MonoBehaviour
{
	
	private ModeManager modeManager;
	private TopicManager topicManager;
	private UIPopupList fileList;
	
	/// <summary>
	/// Zero-based page index counted back from the newest saves; page 0 holds the newest entries,
	/// and save, load and delete reset it to 0.
	/// </summary>
	private int pageShowing;
	/// <summary>
	/// Number of save entries per page, not counting the Next and Prev entries.
	/// </summary>
	private int pageSize = 6;
	
	private void Start()
	{	
		topicManager = GameObject.Find ("TopicManager").GetComponent<TopicManager>();
		modeManager = GameObject.Find ("ModeManager").GetComponent<ModeManager>();
		
		// Passing true includes inactive children, so the popup is found even while its menu is
		// hidden; if several children are named FilesList, the last one wins.
		foreach (UIPopupList popupList in GameObject.Find("BottomMenu").GetComponentsInChildren (typeof(UIPopupList), true))
		{
			if (popupList.gameObject.name == "FilesList") fileList = popupList;
		}
		// Sends the popup's events to this object, where OnSelectionChange reacts to the Next and
		// Prev entries.
		fileList.eventReceiver = this.gameObject;
	}
	
	/// <summary>
	/// Rebuilds the popup for the current page: it filters the topic's files, converts their
	/// stamps, sorts them oldest first and slices the page from the end. It adds Next above and
	/// Prev below the page entries when needed.
	/// </summary>
	public void UpdateFileList()
	{
		string[] allStates = GetAllSaveStates();
		List<String> savedStates = new List<String>();
		
		for (int i = 0; i < allStates.Length; i++)
		{
			// Backslashes become slashes so the bare file name can be cut off whichever separator
			// the path uses.
			string[] parsedStates = allStates[i].Replace('\\', '/').Split('/');
			string fileName = parsedStates[parsedStates.Length-1];
			string[] parsedTopicsPath;
			
			if (SelectableObjectsDisplayNames.GetLanguage () == Language.Portuguese)
				parsedTopicsPath = topicManager.topicFileName_PT.Split('/');
			else
				parsedTopicsPath = topicManager.topicFileName_EN.Split('/');
			
			// Only files whose name starts with the last path segment of the topic file name and
			// "_SavedState_" are kept, so topics sharing a folder stay apart.
			if (fileName.StartsWith(parsedTopicsPath[parsedTopicsPath.Length-1] + "_SavedState_"))
				savedStates.Add(allStates[i]);
		}
		
		string[] states = savedStates.ToArray();
		
		for (int i = 0; i < states.Length; i++)
		{
			// Keeps the text after the marker, which is the stamp SaveBtn wrote plus the file
			// extension.
			string parsedStates = states[i].Split(new string[] {"_SavedState_"}, StringSplitOptions.None)[1];
			// The .xml ending is removed before dots become slashes, or its dot would turn into a
			// slash; dd.MM.yy -- HH;mm;ss becomes dd/MM/yy -- HH:mm:ss.
			parsedStates = parsedStates.Replace(".xml", string.Empty).Replace(';',':').Replace('.','/');
			states[i] = parsedStates;
		}
		
		// Oldest first puts the newest save at the end, which is where the paging below starts.
		Array.Sort(states, (s1, s2) => CompareDateStrings(s1, s2));
		
		// With no saves the list holds only this placeholder, which LoadBtn and TrashBtn check for
		// before touching files.
		if (states.Length == 0)
			states = new string[] { MessageStrings.GetMessage("NO_FILES_YET") };
		
		List<string> filtered = new List<string>();
		
		// Next leads to older saves and appears only when entries exist before this page's slice.
		if (pageSize*pageShowing + pageSize < states.Length)	filtered.Add(MessageStrings.GetMessage("FILE_LIST_NEXT"));
		// With 14 entries: page 0 starts at 8 and shows 8 to 13 with Next; page 1 starts at 2 and
		// shows 2 to 7 with Next and Prev; page 2 starts at -4 and shows only 0 and 1, with Prev.
		int startingIndex = states.Length - pageSize*(pageShowing+1);
		
		for (int i = startingIndex; i < startingIndex + pageSize; i++)
		{
			// Negative indexes occur only on the oldest page and are skipped, so that page can be
			// shorter.
			if (i >= 0) 
				filtered.Add(states[i]);
		}
		if (pageShowing != 0) filtered.Add(MessageStrings.GetMessage("FILE_LIST_PREV"));
		
		fileList.items = filtered;
		// Preselects the newest entry on the page: the last item, or the one before Prev when Prev
		// is present.
		if (pageShowing != 0)
			fileList.selection = filtered[filtered.Count-2];
		else
			fileList.selection = filtered[filtered.Count-1];
	}
	
	/// <summary>
	/// Builds the topic's folder from the persistent data path plus every segment of the topic file
	/// name except the last. CreateDirectory makes GetFiles work even before the first save. The
	/// broad pattern is narrowed by UpdateFileList.
	/// </summary>
	private string[] GetAllSaveStates () 
	{
		string dir = Application.persistentDataPath;
		string[] splitPath;
		
		if (SelectableObjectsDisplayNames.GetLanguage () == Language.Portuguese)
			splitPath = topicManager.topicFileName_PT.Split('/');
		else
			splitPath = topicManager.topicFileName_EN.Split('/');
		
		for (int i = 0; i < splitPath.Length-1; i++)
			dir += "/" + splitPath[i];
		
		System.IO.Directory.CreateDirectory(dir);
		
		string[] saves = System.IO.Directory.GetFiles(dir, "*SavedState*");
		
		return saves;

	}

	/// <summary>
	/// Expects display stamps shaped dd/MM/yy -- HH:mm:ss and builds yyMMdd from fixed offsets, so
	/// string order matches date order within two-digit years; equal dates fall back to the full
	/// string, which then orders by time.
	/// </summary>
	private int CompareDateStrings(string s1, string s2)
	{	
		string s1Reverse = s1.Substring(6,2) + s1.Substring(3,2) + s1.Substring(0,2);
		string s2Reverse = s2.Substring(6,2) + s2.Substring(3,2) + s2.Substring(0,2);
		
		if (s1Reverse.CompareTo(s2Reverse) != 0)
			return s1Reverse.CompareTo(s2Reverse);
		else
			return s1.CompareTo(s2);
	}

	/// <summary>
	/// Next and Prev are ordinary list entries; choosing one moves the page and rebuilds the list,
	/// while any other choice only changes the selection.
	/// </summary>
	public void OnSelectionChange()
	{
		if (fileList.selection == MessageStrings.GetMessage("FILE_LIST_NEXT"))
		{
			pageShowing++;
			UpdateFileList();
		}
		else if (fileList.selection == MessageStrings.GetMessage("FILE_LIST_PREV"))
		{
			pageShowing--;
			UpdateFileList();
		}
	}
	
	public void LoadBtn()
	{
		// The placeholder is not a file, so loading stops with a message instead.
		if (fileList.selection == MessageStrings.GetMessage("NO_FILES_YET"))
		{
			modeManager.ShowMessage (MessageStrings.GetMessage("NO_FILES_YET"));
			return;
		}
		pageShowing = 0;

		string pathFile;
		
		if (SelectableObjectsDisplayNames.GetLanguage () == Language.Portuguese)
			pathFile = topicManager.topicFileName_PT;
		else
			pathFile = topicManager.topicFileName_EN;
		
		// Undoes UpdateFileList's text change (colons back to semicolons, slashes back to dots) to
		// get the saved name; on a failed load the mode and the message stay unchanged.
		if (!LoadSaveState(pathFile + "_SavedState_" + fileList.selection.Replace(':',';').Replace('/','.')))
			return;
		
		modeManager.SetMode(ModeManager.Mode.Default);
		modeManager.ShowMessage (MessageStrings.GetMessage("LOADED_STATE_NO_DATE") + fileList.selection);
	}
	
	public void SaveBtn()
	{		
		// Semicolons and dots keep colons and slashes out of the file name, where they would act
		// as path separators or be rejected; UpdateFileList converts them back for display.
		string currentDateTime = System.DateTime.Now.ToString("dd.MM.yy -- HH;mm;ss");
		string pathFile;

		if (SelectableObjectsDisplayNames.GetLanguage () == Language.Portuguese)
			pathFile = topicManager.topicFileName_PT;
		else
			pathFile = topicManager.topicFileName_EN;

		PersistSaveState(pathFile + "_SavedState_" + currentDateTime);
		pageShowing = 0;
		// Rebuilding right after writing shows the new save as the newest entry on the first page.
		UpdateFileList();
		
		modeManager.SetMode(ModeManager.Mode.Default);
		modeManager.ShowMessage (MessageStrings.GetMessage("SAVED_STATE_NO_DATE") + currentDateTime.Replace(';',':').Replace('.','/'));
	}
		
	public void TrashBtn()
	{
		// The placeholder has no file behind it, so nothing is deleted.
		if (fileList.selection == MessageStrings.GetMessage("NO_FILES_YET"))
		   return;
		
		string pathFile;
		
		if (SelectableObjectsDisplayNames.GetLanguage () == Language.Portuguese)
			pathFile = topicManager.topicFileName_PT;
		else
			pathFile = topicManager.topicFileName_EN;
		
		// The name is rebuilt the same way as in LoadBtn.
		SaveStateManipulator.TrashSaveState(pathFile + "_SavedState_" + fileList.selection.Replace(':',';').Replace('/','.'));
		pageShowing = 0;
		UpdateFileList();
		
		modeManager.ShowMessage (MessageStrings.GetMessage("DELETED_STATE"));
	}
		
	// Load functions start here
	private bool LoadSaveState(string fileName)
	{
		// Reads the named save and replaces drawn annotations, topic position, selection, object
		// states and camera with its contents. It returns false, changing nothing, when the read
		// yields null.
		TopicManager topicManager = GameObject.Find ("TopicManager").GetComponent<TopicManager>();
		SelectManager selectManager = GameObject.Find ("SelectManager").GetComponent<SelectManager>();
		
		CameraHover mainCameraHover = Camera.mainCamera.GetComponent<CameraHover>();
		
		KeyboardManager km =  GameObject.Find("KeyboardManager").GetComponent<KeyboardManager>();
		AnnotationManager am =  GameObject.Find("AnnotationManager").GetComponent<AnnotationManager>();
			
		Camera mainCam = Camera.main.camera;
        
		
		// Any drawing in progress ends before the annotations it would add to are replaced.
		if (am.isDrawing) am.StopDrawing();
		
		SaveState state = SaveStateManipulator.LoadSaveState(fileName);
		
		// Returning here, before anything is destroyed, leaves the current scene intact on a
		// failed read.
		if (state == null)
			return false;
	
		// GetComponentsInChildren includes the LinesDrawn transform itself, hence the name check;
		// every child annotation is destroyed before the saved ones are rebuilt.
		foreach (Transform child in GameObject.Find("LinesDrawn").GetComponentsInChildren(typeof(Transform), true))
		{
			if (!child.gameObject.name.Equals("LinesDrawn"))
				Destroy(child.gameObject);	
		}
		
		// A saved step of -1 also resets lesson and part to 0 rather than using the saved values.
		if (state.data.currentStep != -1)	
		{	
			topicManager.lesson = state.data.currentLesson;
			topicManager.part = state.data.currentPart;
			topicManager.step = state.data.currentStep;
		} else {
			topicManager.lesson = 0;
			topicManager.part = 0;
			topicManager.step = -1;			
		}
		
		// Each saved annotation becomes a quad named Annotation under LinesDrawn, with Center,
		// ReferenceLine, line and label children. Its SelectableObject gets ideal and min distance
		// equal to distanceFactor and max twice it; PersistSaveState saves the ideal distance back
		// as distanceFactor.
		foreach (SavedAnnotation annotation in state.data.annotations)
		{
			Mesh mesh = new Mesh();
			mesh.name = "Annotation_Plane";

			// The saved vertices serve as the four quad corners that the four UVs and the indices
			// 0 to 3 below refer to.
			mesh.vertices = annotation.vertex;
			
			Vector2[] uvs = new Vector2[] {
			   new Vector2(0, 0), new Vector2(0, 1), new Vector2(1,1), new Vector2(1, 0)
			};
			
			mesh.uv = uvs;
			
			// The last two triangles repeat the first two corners in reverse order, so the quad
			// has faces on both sides.
			int[] tri = new int[12] {
			   0,1,2,
			   0,2,3,
			   2,1,0,
			   3,2,0
			} ;
			
			mesh.triangles = tri;
			
			mesh.RecalculateNormals();

			Type[] componentsPlane = new Type[] { typeof(MeshRenderer), typeof(MeshFilter), typeof(MeshCollider) };
						
			// The name Annotation is what PersistSaveState searches for when saving.
			GameObject planeGO = new GameObject("Annotation", componentsPlane);
			planeGO.transform.parent = GameObject.Find("LinesDrawn").transform;
			planeGO.tag = "annotation";
			
			(planeGO.GetComponent("MeshFilter") as MeshFilter).mesh = mesh;
			(planeGO.GetComponent("MeshCollider") as MeshCollider).sharedMesh = mesh;		

			// Black at alpha 0.1 gives the plane a faint tint; the same material is reused for the
			// reference line.
			Material m = new Material(Shader.Find("Transparent/Diffuse"));
			m.color = new Color(0f,0f,0f,0.1f);
			planeGO.renderer.material = m;
			
			// PersistSaveState reads the saved centre pose back from this child by its name.
			GameObject centerTransform = new GameObject("Center");
			centerTransform.transform.position = annotation.centerPosition;
			centerTransform.transform.rotation = annotation.centerRotation;
			centerTransform.transform.parent = planeGO.transform;
			
			GameObject refLine = new GameObject("ReferenceLine");
			refLine.transform.parent = planeGO.transform;
			
			// PersistSaveState reads the two end points back from this object by the name
			// ReferenceLine.
			AnnotationLineRenderer otherLine = refLine.AddComponent("AnnotationLineRenderer") as AnnotationLineRenderer;
			otherLine.Init(am.smallWidth, m);
			otherLine.SetPosition(0, annotation.referenceVertex1);
			otherLine.SetPosition(1, annotation.referenceVertex2);		
			
			foreach(SavedLine line in annotation.lines)
			{
				// PersistSaveState saves only children named line, so this name must match.
				GameObject gameObject = new GameObject("line");
				gameObject.transform.parent = planeGO.transform;
				
				AnnotationLineRenderer lr = gameObject.AddComponent("AnnotationLineRenderer") as AnnotationLineRenderer;
				lr.Init(line.width, GameObject.Find("AnnotationManager").GetComponent<AnnotationManager>().material, line.positions);
				lr.gameObject.renderer.material.color = line.color;
				// The stroke keeps its own coloured material, which saving and erasing read back.
				lr.SetMaterial(lr.gameObject.renderer.material);
			}
			
			foreach(SavedLabel label in annotation.labels)
			{
				// The clone is named AnnotationLabel for PersistSaveState; pose, colour and text
				// go on its UILabel child.
				GameObject labelIns = (GameObject)GameObject.Instantiate(km.prefabLabel);
				labelIns.name = "AnnotationLabel";
				labelIns.transform.parent = planeGO.transform;
				labelIns = labelIns.GetComponentInChildren<UILabel>().gameObject;
				labelIns.transform.localScale = label.localScale;
				labelIns.transform.position = label.position;
				labelIns.transform.rotation = label.rotation;
				
				labelIns.GetComponent<UILabel>().color = label.color;
				labelIns.GetComponent<UILabel>().text = label.text;
			}
				
			(planeGO.AddComponent("SelectableObject") as SelectableObject).idealObservationDistance = annotation.distanceFactor;
			(planeGO.GetComponent("SelectableObject") as SelectableObject).minObservationDistance = annotation.distanceFactor;
			(planeGO.GetComponent("SelectableObject") as SelectableObject).maxObservationDistance = annotation.distanceFactor*2;
		}
		
		// An empty ID means nothing was selected when saving, so the selection is cleared.
		if (state.data.selectedObjectID == string.Empty) 
			selectManager.SelectWithoutAdjustingCamera(null);
		else
		{
			// true includes inactive objects; the first object with the saved ID is selected, and
			// with no match the current selection stays.
			foreach( SelectableObject selectable in GameObject.Find("SceneObjects").GetComponentsInChildren<SelectableObject>(true))
			{
				if (selectable.GetUniqueID() == state.data.selectedObjectID) 	
				{
					selectManager.SelectWithoutAdjustingCamera(selectable);
					break;
				}
			}
		}
		
		// Objects with no saved entry keep their state; each match gets highlight, transparency,
		// detail and active flag back.
		foreach( SelectableObject selectable in GameObject.Find("SceneObjects").GetComponentsInChildren<SelectableObject>(true))
		{
			foreach (SavedSelectedObject otherS in state.data.selectables)
			{
				if (selectable.GetUniqueID() == otherS.objID)
				{
					selectable.Highlight(otherS.highlighted, otherS.highlightColor);
					selectable.SetTransparent(otherS.isTransparent);
					selectable.ShowDetail(otherS.showingDetail);
					selectable.gameObject.SetActive(otherS.active);
					break;
				}
			}
		}
		
		mainCam.transform.position = state.data.cameraPosition;
		mainCam.transform.rotation = state.data.cameraRotation;
		
		// The hover target and distance are restored along with the camera pose.
		mainCameraHover.GetTarget().transform.position = state.data.targetPosition;
		mainCameraHover.GetTarget().transform.rotation = state.data.targetRotation;
		mainCameraHover.distance = state.data.cameraDistance;
	
		return true;
	}
	
	/// <summary>
	/// Records the camera and hover target, the selected object's ID, the topic position, and every
	/// scene object's display state. It also records each annotation's quad, active lines and
	/// labels, centre pose and reference line, then hands the SaveState to SaveStateManipulator
	/// under the given name.
	/// </summary>
	private void PersistSaveState(string fileName)
	{
		TopicManager topicManager = GameObject.Find ("TopicManager").GetComponent<TopicManager>();
		SelectManager selectManager = GameObject.Find ("SelectManager").GetComponent<SelectManager>();
		CameraHover mainCameraHover = Camera.mainCamera.GetComponent<CameraHover>();
		
		Camera mainCam = Camera.main.camera;

		SaveState state = new SaveState();
	
		state.data.annotations = new List<SavedAnnotation>();
		state.data.selectables = new List<SavedSelectedObject>();

		state.data.cameraPosition = mainCam.transform.position;
		state.data.cameraRotation = mainCam.transform.rotation;
		state.data.targetPosition = mainCameraHover.GetTarget().transform.position;
		state.data.targetRotation = mainCameraHover.GetTarget().transform.rotation;
		state.data.cameraDistance = mainCameraHover.distance;
		
		if (selectManager.GetSelected() != null)
			state.data.selectedObjectID = selectManager.GetSelected().GetUniqueID();
		else 
			state.data.selectedObjectID = string.Empty;
		
		state.data.currentLesson = topicManager.lesson;
		state.data.currentPart = topicManager.part;
		state.data.currentStep = topicManager.step;

		// Inactive objects are included so their active flag is saved and LoadSaveState can hide
		// them again.
		foreach( SelectableObject selectable in GameObject.Find("SceneObjects").GetComponentsInChildren<SelectableObject>(true))
		{
			SavedSelectedObject otherS = new SavedSelectedObject();
			
			otherS.highlightColor = selectable.GetLastHighlightColor();
			otherS.highlighted = selectable.IsHighlighted();
			otherS.isTransparent = selectable.IsTransparent();
			otherS.showingDetail = selectable.IsShowingDetail();
			otherS.objID = selectable.GetUniqueID();
			otherS.active = selectable.gameObject.activeSelf;
			
			state.data.selectables.Add (otherS);
		}
		
		foreach (Transform child in GameObject.Find("LinesDrawn").GetComponentsInChildren(typeof(Transform), true))
		{
			// The walk covers the whole subtree, but only objects named Annotation, as
			// LoadSaveState creates them, become saved annotations.
			if (child.gameObject.name.Equals("Annotation"))
			{			
				SavedAnnotation annotation = new SavedAnnotation();
				annotation.lines = new List<SavedLine>();
				annotation.labels = new List<SavedLabel>();
				annotation.vertex = child.GetComponent<MeshFilter>().mesh.vertices;
			
				// The ideal distance is saved as the factor that LoadSaveState turns back into the
				// three distances.
				annotation.distanceFactor =  (child.gameObject.GetComponent("SelectableObject") as SelectableObject).idealObservationDistance;
				state.data.annotations.Add(annotation);
			
			
				foreach (AnnotationLineRenderer line in child.gameObject.GetComponentsInChildren(typeof(AnnotationLineRenderer), true))
				{
					// Lines are picked by the name "line", which keeps the "ReferenceLine" out of
					// the drawn lines; strokes the eraser hid are left out.
					if (line.gameObject.name == "line" && line.gameObject.activeSelf)
					{
						SavedLine lineS = new SavedLine();
						lineS.positions = line.GetPositions();
						lineS.color = line.material.color;
						lineS.width = line.width;
						
						annotation.lines.Add(lineS);
					}
				}
			
				// One pass over the annotation's subtree takes the Center pose, each active
				// AnnotationLabel and the ReferenceLine end points, matched by name.
				foreach (Transform centerTransform in child.gameObject.GetComponentsInChildren(typeof(Transform), true))
				{
					if (centerTransform.name.Equals("Center"))
					{
						annotation.centerPosition = centerTransform.position;
						annotation.centerRotation = centerTransform.rotation;
					}
					else if (centerTransform.name.Equals("AnnotationLabel") && centerTransform.gameObject.activeSelf)
					{
						SavedLabel label = new SavedLabel();
						
						// Values come from the descendant named Label; without one, the label
						// keeps the values new SavedLabel gives it.
						foreach (Transform labelTransform in centerTransform.GetComponentsInChildren(typeof(Transform), true) )
						{
							if (labelTransform.gameObject.name.Equals("Label"))
							{
								
								label.color = labelTransform.GetComponent<UILabel>().color;
								label.text = labelTransform.GetComponent<UILabel>().text;
								label.position = labelTransform.position;
								label.localScale = labelTransform.localScale;
								label.rotation = labelTransform.rotation;
							}
						}

						annotation.labels.Add(label);
					}
					else if (centerTransform.name.Equals("ReferenceLine"))
					{
						annotation.referenceVertex1 = centerTransform.gameObject.GetComponent<AnnotationLineRenderer>().GetPositions()[0];
						annotation.referenceVertex2 = centerTransform.gameObject.GetComponent<AnnotationLineRenderer>().GetPositions()[1];
					}
				}
			}
		}
		
		// The name carries no extension here; SaveBtn passes the topic path plus the marker and
		// stamp.
		SaveStateManipulator.PersistSaveState (fileName, state);
	}
}
