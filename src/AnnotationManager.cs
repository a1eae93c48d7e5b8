/*
 * Lets the user draw freehand strokes on a faint transparent plane placed in front of the main
 * camera, and undo them. StartDrawing calls GetGlass, which builds the annotation object and the
 * plane. While isDrawing is set, Update turns each press into a new line child of that object,
 * sampling points with GetPointInGlass and curving them, and pushes each new line onto undoList.
 * In eraser mode, input goes instead to EraserForAnnotation, which reports erased and split lines
 * back into the Erase step opened for the drag. StopDrawing keeps the annotation only if strokes
 * were added to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnnotationManager : MonoBehaviour {
	public float lineWidth = 0.03f;
	/// <summary>
	/// World-space distance a sample must move from the previous accepted one before it becomes a
	/// vertex.
	/// </summary>
	private float minLinePartLength = 0.00017f;
	public Material material;
	private ModeManager modeManager;
	public bool isDrawing = false;
	/// <summary>
	/// Latched when a press begins over the GUI, so the rest of that press draws nothing; cleared
	/// on release.
	/// </summary>
	private bool UIWasTouched = false;
	private Camera uiCamera;
	/// <summary>
	/// Undo history; its last entry is the step Undo reverts and the Erase step that eraser reports
	/// are added to.
	/// </summary>
	private List<EditStep> undoList;
	private GameObject drawing;
	private GameObject annotation;
	/// <summary>
	/// Stroke being drawn; null between presses, so the next press starts a new line.
	/// </summary>
	private AnnotationLineRenderer line;
	/// <summary>
	/// Positions written to line so far; a new sample goes at index vertexCount - 1.
	/// </summary>
	private int vertexCount = 0;
	private Vector3 lastPos;
	private GameObject annotationMenu;
	private GameObject colorSizePrev;
	private string currColor = "blue";
	private string currSize = "big";
	private Vector2 prevMediumScale;
	private Vector2 prevBigScale;
	private Vector2 prevSmallScale;
	/// <summary>
	/// The last three accepted samples, oldest first.
	/// </summary>
	private Vector3[] bezierBuffer;
	/// <summary>
	/// Point on the current curve where the next curve segment starts.
	/// </summary>
	private Vector3 bezierEntrance;
	private float bigWidth = 0.015f;
	private float medWidth = 0.007f;
	public float smallWidth = 0.003f;
	public Plane glass;
	/// <summary>
	/// Camera-to-plane distance set by GetGlass; line widths and offsets are multiplied by it.
	/// </summary>
	public float distance = 1f;
	private Vector3 lastGlassPosition;
	private SelectManager selectManager;
	private bool isKeyboardMode = false;
	
	private bool eraserMode = false;
	/// <summary>
	/// Screen pixels the pointer must travel before another eraser segment is applied.
	/// </summary>
	private float eraserMinDist = 10f;
	private Vector3 eraserInitPos;
	private bool eraserBeingDragged;
	private EraserForAnnotation myEraser;
	private GameObject eraserBtn;
	private UISprite annotationBtn;
	private UISprite textBtn;
	/// <summary>
	/// SizeColorPreview must be found before SetColor and SetSize run, since both change it. The
	/// big preview scale must be read before the medium (0.8x) and small (0.6x) scales are derived
	/// from it. The menu is hidden only after its search, because GameObject.Find returns active
	/// objects only.
	/// </summary>
	private void Start() {
		selectManager = GameObject.Find("SelectManager").GetComponent< SelectManager >();
		modeManager = GameObject.Find("ModeManager").GetComponent< ModeManager >();
		undoList = new List<EditStep>();
		drawing = new GameObject("LinesDrawn");
		drawing.transform.parent = GameObject.Find("SceneObjects").transform;
		annotationMenu = GameObject.Find("AnnotationMenu");
		foreach (Transform t in annotationMenu.GetComponentsInChildren(typeof(Transform))) {
			if (t.gameObject.name == "SizeColorPreview") {
				colorSizePrev = t.gameObject;
				prevBigScale = ((UIStretch) t.gameObject.GetComponent("UIStretch")).relativeSize;
			} else if (t.gameObject.name == "EraserBtn") {
				eraserBtn = t.gameObject;
			} else if (t.gameObject.name == "AnnotationTitleLabel") {
				if(SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese){
					t.gameObject.GetComponent<UILabel>().text = "Anotação";
				} else{
					t.gameObject.GetComponent<UILabel>().text = "Annotation";
				}
			} 
		}
		// The material field must already hold a material, since SetColor copies its shader.
		SetColor("blue");
		prevMediumScale = prevBigScale * 0.8f;
		prevSmallScale = prevBigScale * 0.6f;
		SetSize("medium");
		annotationMenu.SetActive(false);
		bezierBuffer = new Vector3[3];
		// Without a Camera object, uiCamera stays null and Update skips the GUI check.
		if(GameObject.Find("Camera") != null) {
			uiCamera = GameObject.Find("Camera").GetComponent<Camera>();	
		}

		myEraser = new EraserForAnnotation(this);
		annotationBtn = GameObject.Find("AnnotationBtn").GetComponent<UISprite>();
		textBtn = GameObject.Find("TextBtn").GetComponent<UISprite>();
	}

	
	private void Update() {
		if (!isDrawing || isKeyboardMode) {
			return;
		}
		
		if(eraserMode) {
			UpdateEraserThings();
			return;
		}

		if (Input.GetMouseButton(0) || Input.touchCount > 0) {
			if(uiCamera != null) {
				// Once a press lands on the GUI, UIWasTouched keeps the whole press from drawing
				// until release.
				if(CheckIfOverGUI.IsOverGUI(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0))) {
					UIWasTouched = true;
				}
				if(UIWasTouched == true) {
					return;
				}	
			}
			
			// First sample of a press starts a line with five vertices: the press point plus four
			// points offset by 0.002 * distance around it, so a tap leaves a visible mark. The
			// sample also seeds bezierBuffer.
			if (line == null) {
				line = GetNewLine();
				vertexCount = 5;
				lastPos = GetPointInGlass();
				line.SetPosition(0, lastPos);
				line.SetPosition(1, lastPos + new Vector3(0.002f * distance, 0, 0));
				line.SetPosition(2, lastPos + new Vector3(0, -0.002f * distance, 0));
				line.SetPosition(3, lastPos + new Vector3(-0.002f * distance, 0, 0));
				line.SetPosition(4, lastPos + new Vector3(-0.002f * distance, 0.002f * distance, 0));
				bezierBuffer[2] = lastPos;
			} else {
				Vector3 newPos = GetPointInGlass();
				// Samples closer than minLinePartLength to the last one are ignored, so a still
				// finger adds no vertices.
				if ((newPos - lastPos).magnitude > minLinePartLength) {
					
					lastPos = newPos;
					vertexCount++;
					line.SetPosition(vertexCount - 1, lastPos);	
					
					bezierBuffer[0] = bezierBuffer[1];
					bezierBuffer[1] = bezierBuffer[2];
					bezierBuffer[2] = lastPos;
					
					// Trace: the first three samples after the mark land at indices 5, 6, 7 (A, B,
					// C), so the buffer is [A, B, C]. vertexCount becomes 28, and indices 6 to 26
					// take t = (i - 5) / 22 on the quadratic curve from A with control B to C.
					// Index 5 is reset to A and 27 to C, and index 16 (t = 0.5) becomes the
					// entrance.
					if(vertexCount == 8){
						Vector3 p0 = bezierBuffer[0]; 
						Vector3 p1 = bezierBuffer[1]; 
						Vector3 p2 = bezierBuffer[2];
						int n = 20;
						vertexCount += n;
						for (int i = vertexCount - n - 2; i < vertexCount - 1; i++){
							float t = (i - (vertexCount - 1 - n - 2)) / (n + 2f);
							Vector3 pos = Mathf.Pow(1f - t, 2f) * p0 + 2f * t * (1f - t) * p1 + Mathf.Pow(t, 2f) * p2;
							line.SetPosition(i, new Vector3(pos.x, pos.y, pos.z));
							if(i == vertexCount - n/2 - 2) {
								bezierEntrance = pos;
							}
						}
						line.SetPosition(vertexCount - n - 3, p0);
						line.SetPosition(vertexCount - 1, p2);

					} else if(vertexCount > 8){	
						Vector3 p1 = bezierBuffer[1];
						Vector3 p2 = bezierBuffer[2];
						int n = 10;
						vertexCount += n;
						for (int i = vertexCount - n*2 - 2; i < vertexCount - 1; i++){
							float t = (i - (vertexCount - 1 - n*2 - 2)) / (n*2f);
							Vector3 pos = Mathf.Pow(1f - t, 2f) * bezierEntrance + 2f * t * (1f - t) * p1  + Mathf.Pow(t, 2f) * p2;
							line.SetPosition(i, new Vector3(pos.x, pos.y, pos.z));
							if(i == vertexCount - n/2 - 2) {
								bezierEntrance = pos;
							}
						}
						line.SetPosition(vertexCount - 1, p2); 
					}
				}
			}
		} else {
			line = null;
			UIWasTouched = false;
		}
	}

	private void UpdateEraserThings() {
		// A press off the GUI opens a new Erase step before erasing, so lines EraserForAnnotation
		// removes or splits during this drag are recorded in it. The first erase is a short
		// segment along the annotation's right axis.
		if(!eraserBeingDragged) {
			if (Input.GetMouseButton(0) || Input.touchCount > 0) {
				if(CheckIfOverGUI.IsOverGUI(Input.mousePosition)) {
					return;
				}
				eraserBeingDragged = true;
				EditStep step = new EditStep();
				step.type = EditStep.Type.Erase;
				step.erasedLines = new List<GameObject>();
				step.createdSplits = new List<GameObject>();
				undoList.Add(step);
				eraserInitPos = Input.mousePosition;
				myEraser.Erase(GetPointInGlass(eraserInitPos), GetPointInGlass(eraserInitPos) + annotation.transform.right*lineWidth , lineWidth*distance);
			}
		}
		
		// While held, each move over eraserMinDist pixels erases from the last used screen point
		// to the current one, with width lineWidth * distance.
		if(eraserBeingDragged) {
			if(Input.GetMouseButton(0) || Input.touchCount > 0) {
				if(Vector3.Distance(eraserInitPos, Input.mousePosition) > eraserMinDist) {
					myEraser.Erase(GetPointInGlass(eraserInitPos), GetPointInGlass(Input.mousePosition) , lineWidth*distance);
					eraserInitPos = Input.mousePosition;
				}
			}
		}

		// Releasing ends the drag, so the next press opens a new Erase step.
		if(!Input.GetMouseButton(0) && Input.touchCount == 0) {
			eraserBeingDragged = false;	
		}
	}
	
	
	public void StopDrawing() {
		isDrawing = false;
		annotationMenu.SetActive(false);
		// An annotation made by GetGlass holds its own transform, Center and either ReferenceLine
		// or DummyLine, so a count above 3 means a stroke or other child was added. Otherwise the
		// empty annotation, its mesh and its material are destroyed.
		if (annotation.GetComponentsInChildren(typeof(Transform), true).Length > 3) {
			annotation.SetActive(true);
		} else {
			Destroy(annotation.GetComponent<MeshFilter>().sharedMesh);
			Destroy(annotation.renderer.sharedMaterial);
			Destroy(annotation);
		}

		annotationBtn.spriteName = "AnnotationBtnUp";
		textBtn.spriteName = "TextBtnUp";

	}

	public void StartDrawing() {
		isDrawing = true;
		// Leaves eraser mode so a new session starts in drawing mode.
		if (eraserMode) {
			ToggleEraser();	
		}

		// With no annotation selected, a fresh annotation and plane are made and selected. With
		// one selected, the camera snaps to it first and GetGlass(false) builds the plane from the
		// new view. The annotation object GetGlass made is then destroyed, so strokes go into the
		// selected annotation.
		if (selectManager.GetSelected() == null || !selectManager.GetSelected().gameObject.name.StartsWith("Annotation")) {
			glass = GetGlass(true);
		} else {
			((CameraHover) Camera.mainCamera.GetComponent("CameraHover")).SnapToSelectableObject(selectManager.GetSelected());
			glass = GetGlass(false);
			
			Destroy(annotation.GetComponent<MeshFilter>().sharedMesh);
			Destroy(annotation.renderer.sharedMaterial);
			Destroy(annotation);
			annotation = selectManager.GetSelected().gameObject;
		}
		annotationMenu.SetActive(true);
		
		
		if(!isKeyboardMode){
			annotationBtn.spriteName = "AnnotationBtnDown";
			textBtn.spriteName = "TextBtnUp";
		} else {
			annotationBtn.spriteName = "AnnotationBtnUp";
			textBtn.spriteName = "TextBtnDown";
		}

		eraserBtn.GetComponent<UIWidget>().color = new Color(0f, 0.263f, 0.541f);
	}

	/// <summary>
	/// Each stroke is one line child recorded as a LineAdd step, so Undo removes a whole stroke at
	/// once. Width is lineWidth * distance, so strokes on a farther plane are wider in world units.
	/// </summary>
	private AnnotationLineRenderer GetNewLine() {
		GameObject newLine = new GameObject("line");
		newLine.transform.parent = annotation.transform;
		
		EditStep step = new EditStep();
		step.type = EditStep.Type.LineAdd;
		step.addedLine = newLine;

		undoList.Add(step);
		
		line = (AnnotationLineRenderer) newLine.AddComponent("AnnotationLineRenderer");
		line.Init(lineWidth*distance, material);
		return line;
	}

	/// <summary>
	/// Places the plane halfway to the nearest hit along the camera's forward ray, or 0.25 units
	/// ahead when nothing is hit; a wall 3 units away gives distance 1.5. Also replaces annotation
	/// with a new object and records glassPos.
	/// </summary>
	public Plane GetGlass(bool selectIt) {
		distance = -1;

		// Projecting the point one unit ahead to screen and back gives a ray along the camera's
		// forward axis.
		Ray gazeRay = Camera.mainCamera.ScreenPointToRay(Camera.mainCamera.WorldToScreenPoint(Camera.mainCamera.transform.position + Camera.mainCamera.transform.forward));

		RaycastHit[] hits = Physics.RaycastAll(gazeRay);
		Vector3 hitPoint = Vector3.zero;
		bool hasHit = false;
		if (hits.Length > 0) {
			foreach (RaycastHit hit in hits) {
				// Skips the 2D GUI layer and objects named Annotation*, so earlier annotations
				// never set the depth.
				if (hit.collider.gameObject.layer != LayerMask.NameToLayer("2D GUI") && !hit.transform.gameObject.name.StartsWith("Annotation")) {
					float dist = Vector3.Distance(Camera.mainCamera.transform.position, hit.point);
					if (distance == -1) {
						distance = dist;
						hitPoint = hit.point;
						hasHit = true;
					}
					// distance starts at -1, so the first valid hit is taken; later hits replace
					// it only when nearer.
					if (dist <= distance) {
						distance = dist;
						hitPoint = hit.point;
						hasHit = true;
					}
				}
			}
		}
		
		if (distance == -1) {
			distance = 0.25f;
		} else {
			distance = distance/2;
		}
		Vector3 glassPos = Camera.mainCamera.transform.position + Camera.mainCamera.transform.forward*distance;
		Vector3 glassRot = Camera.mainCamera.transform.forward*-1f;
		
		Mesh mesh = new Mesh();
		mesh.name = "Annotation_Plane";
		Rect r = Camera.mainCamera.rect;
		// Corners of the camera's viewport rect at the plane's depth, so the quad covers the view
		// at that distance.
		Vector3[] vertices = {
				Camera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * (r.x), Screen.height * (r.y) + Screen.height * r.height, distance)),
				Camera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * (r.x)+ Screen.width * r.width, Screen.height * (r.y) + Screen.height * r.height, distance)),
				Camera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * (r.x)+ Screen.width * r.width, Screen.height * (r.y), distance)),
				Camera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * (r.x), Screen.height * (r.y), distance))
		};

		mesh.vertices = vertices;
		Vector2[] uv = {
				new Vector2(0, 0),
				new Vector2(0, 1),
				new Vector2(1, 1),
				new Vector2(1, 0)
		};
		mesh.uv = uv;
		// Both windings of the two triangles are listed, so the quad has faces on both sides.
		int[] triangles = { 0, 1, 2, 0, 2, 3, 2, 1, 0, 3, 2, 0};
		mesh.triangles = triangles;

		mesh.RecalculateNormals();
		
		annotation = new GameObject("Annotation", typeof(MeshRenderer), typeof(MeshFilter), typeof(MeshCollider));
		annotation.transform.parent = drawing.transform;
		annotation.tag = "annotation";
		
		((MeshFilter) annotation.GetComponent("MeshFilter")).mesh = mesh;
		((MeshCollider) annotation.GetComponent("MeshCollider")).sharedMesh = mesh;
		Material m = new Material(Shader.Find("Transparent/Diffuse"));
		m.color = new Color(0, 0, 0, 0.1f);
		annotation.renderer.material = m;
		
		GameObject center = new GameObject("Center");
		// Center sits at twice distance from the camera; with a hit, that is the hit point, since
		// the ray runs along forward.
		center.transform.position = glassPos + Camera.mainCamera.transform.forward*distance;
		center.transform.LookAt(Camera.mainCamera.transform);
		center.transform.parent = annotation.transform;


		// Exactly one of ReferenceLine or DummyLine is added, which StopDrawing's child count
		// relies on. The reference line joins the plane centre to the hit point.
		if (hasHit) {
			GameObject referenceLine = new GameObject("ReferenceLine");
			referenceLine.transform.parent = annotation.transform;
			AnnotationLineRenderer lr = (AnnotationLineRenderer) referenceLine.AddComponent("AnnotationLineRenderer");
			lr.Init(smallWidth, m);
			lr.SetPosition(0, glassPos);
			lr.SetPosition(1, hitPoint);	
		} else {
			GameObject lr = new GameObject("DummyLine");
			lr.transform.parent = annotation.transform;
		}

		((SelectableObject) annotation.AddComponent("SelectableObject")).idealObservationDistance = distance*2;
		((SelectableObject) annotation.GetComponent("SelectableObject")).minObservationDistance = distance*2;
		((SelectableObject) annotation.GetComponent("SelectableObject")).maxObservationDistance = distance*4;
		((SelectableObject) annotation.GetComponent("SelectableObject")).canShowTag = false;
		((SelectableObject) annotation.GetComponent("SelectableObject")).canHighlight = false;
		((SelectableObject) annotation.GetComponent("SelectableObject")).shouldAppearAtHierarchyMenu = false;
		if (SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese) {
			((SelectableObject) annotation.GetComponent("SelectableObject")).SetDisplayName("Anotação");
		} else {
			((SelectableObject) annotation.GetComponent("SelectableObject")).SetDisplayName("Annotation");	
		}
		
		if (selectIt) {
			selectManager.Select((SelectableObject) annotation.GetComponent("SelectableObject"));
		}

		lastGlassPosition = glassPos;
		
		// Normal points back toward the camera, through glassPos.
		return new Plane(glassRot, glassPos);
	}

	/// <summary>
	/// Projects the pointer onto the plane. Outside the Windows and macOS editors, the mouse
	/// position is used. In those editors, only the first touch counts, and with no touch the
	/// result is Vector3.zero. A ray that misses the plane also gives Vector3.zero.
	/// </summary>
	public Vector3 GetPointInGlass() {
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor) {
			
			Ray ray = Camera.mainCamera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			float dist;
			if (glass.Raycast(ray, out dist)) {
				return ray.GetPoint(dist);
			} else {
				return Vector3.zero;
			}
		} else {
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				
				Ray ray = Camera.mainCamera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				float dist;
				if (glass.Raycast(ray, out dist)) {
					return ray.GetPoint(dist);
				} else {
					return Vector3.zero;
				}
			} else {
				return Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Same projection for a given screen point; the eraser uses it with stored screen positions.
	/// </summary>
	public Vector3 GetPointInGlass(Vector3 point) {
		Ray ray = Camera.mainCamera.ScreenPointToRay(point);
		float dist;
		if (glass.Raycast(ray, out dist)) {
			return ray.GetPoint(dist);
		} else {
			return Vector3.zero;
		}
	}
	
	
	/// <summary>
	/// Replaces material with a new one on the same shader instead of changing it, so the material
	/// object given to earlier lines is left as it was. An unrecognised name still gets a new
	/// material and becomes currColor, but sets no colour and leaves the preview unchanged.
	/// </summary>
	public void SetColor(string color) {
		material = new Material(material.shader);
		if (color == "red") {
			material.color = Color.red;	
			colorSizePrev.GetComponent<UIWidget>().color = Color.red;
		} else if (color == "blue") {
			material.color = Color.blue;	
			colorSizePrev.GetComponent<UIWidget>().color = Color.blue;
		} else if (color == "green") {
			material.color = Color.green;	
			colorSizePrev.GetComponent<UIWidget>().color = Color.green;
		} else if (color == "yellow") {
			material.color = Color.yellow;	
			colorSizePrev.GetComponent<UIWidget>().color = Color.yellow;
		} else if (color == "black") {
			material.color = Color.black;	
			colorSizePrev.GetComponent<UIWidget>().color = Color.black;
		}
		currColor = color;
		// ToggleEraser calls back here with eraserMode already false, so this does not recurse.
		if (eraserMode) {
			ToggleEraser();
		}
	}

	public Color GetColor() {
		return material.color;
	}

	/// <summary>
	/// Steps one size up; at big, nothing changes.
	/// </summary>
	public void SizeUp() {
		if (currSize == "small") {
			SetSize("medium");
		} else if (currSize == "medium") {
			SetSize("big");
		}
	}

	/// <summary>
	/// Steps one size down; at small, nothing changes.
	/// </summary>
	public void SizeDown() {
		if (currSize == "big") {
			SetSize("medium");
		} else if (currSize == "medium"){
			SetSize("small");
		}
	}
	
	private void SetSize(string size) {
		if (size == "big") {
			((UIStretch) colorSizePrev.GetComponent("UIStretch")).relativeSize = prevBigScale;
			lineWidth = bigWidth;
		} else if (size == "medium") {
			((UIStretch) colorSizePrev.GetComponent("UIStretch")).relativeSize = prevMediumScale;
			lineWidth = medWidth;
		} else if (size == "small") {
			((UIStretch) colorSizePrev.GetComponent("UIStretch")).relativeSize = prevSmallScale;
			lineWidth = smallWidth;
		} else {
			// Unknown names return before currSize changes, leaving width and preview as they
			// were.
			return;
		}
		currSize = size;
	}

	public float GetSize() {
		if (currSize == "big") {
			return bigWidth;
		} else if (currSize == "medium") {
			return medWidth;
		} else {
			// Any currSize other than big or medium reports the small width.
			return smallWidth;
		}
	}

	/// <summary>
	/// Pops and reverts the newest step; an empty list does nothing. An Erase step that recorded
	/// nothing is dropped and Undo runs again, so one call reverts the step before it. Undoing an
	/// erase reactivates erased lines and destroys the split pieces created.
	/// </summary>
	public void Undo() {
		if (undoList.Count > 0) {
			EditStep lastStep = undoList[undoList.Count - 1];
			undoList.RemoveAt(undoList.Count - 1);
			if (lastStep.type == EditStep.Type.LineAdd) {
				Destroy(lastStep.addedLine);	
			} else if (lastStep.type == EditStep.Type.Erase) {
				if (lastStep.erasedLines.Count == 0 && lastStep.createdSplits.Count == 0) {
					Undo();
					return;
				}

				foreach(GameObject g in lastStep.erasedLines) {
					g.SetActive(true);
				}

				foreach (GameObject g in lastStep.createdSplits) {
					Destroy(g);
				}
			} else if (lastStep.type == EditStep.Type.TextRemove) {
				lastStep.removedObj.SetActive(true);
			}
		}
	}

	public void AddStepToUndoList(EditStep step) {
		undoList.Add(step);
	}

	public void AddErasedLineToUndoStep(GameObject line) {
		// Needs a non-empty undoList; the line is added only if the newest step is an Erase step,
		// such as the one UpdateEraserThings opened for the drag.
		if (undoList[undoList.Count - 1].type == EditStep.Type.Erase) {
			undoList[undoList.Count - 1].erasedLines.Add(line);
		}
	}

	public void AddSplitLineToUndoStep(GameObject line) {
		// Same rule, for pieces the eraser created by splitting a line.
		if(undoList[undoList.Count - 1].type == EditStep.Type.Erase) {
			undoList[undoList.Count - 1].createdSplits.Add(line);
		}
	}

	public void ToggleEraser() {
		eraserMode = !eraserMode;
		// Entering shows the help message and whitens the preview. Leaving ends any drag and
		// restores the current colour via SetColor.
		if (eraserMode) {
			modeManager.ShowMessage(MessageStrings.GetMessage("ANOTATION_ERASER_HELP_MSG"));
			colorSizePrev.GetComponent<UIWidget>().color = Color.white;
			eraserBtn.GetComponent<UIWidget>().color = Color.red;
		} else {
			eraserBeingDragged = false;
			SetColor(currColor);
			eraserBtn.GetComponent<UIWidget>().color = new Color(0f, 0.263f, 0.541f);
		}
	}

	public bool IsErasing() {
		return eraserMode;
	}

	/// <summary>
	/// Destroys the current annotation only when something is selected. Then, if Annotation mode is
	/// active, leaves eraser mode and returns to Default mode.
	/// </summary>
	public void CloseAnnotationAndDestroyIt() {
		GameObject selected = null;
		if (selectManager.GetSelected() != null) {
			selected = selectManager.GetSelected().gameObject;
		}
		if (selected != null) {
			Destroy(annotation);
		}
		if (modeManager.GetMode() == ModeManager.Mode.Annotation) {
			if (eraserMode) {
				ToggleEraser();
			}
			modeManager.SetMode(ModeManager.Mode.Default);
		}
	}

	public void ToggleTextEditor() {
		// While isKeyboardMode is set, Update ignores input; either way, eraser mode is left.
		isKeyboardMode = !isKeyboardMode;
		if (!isKeyboardMode) {
			annotationBtn.spriteName = "AnnotationBtnDown";
			textBtn.spriteName = "TextBtnUp";
			colorSizePrev.GetComponent<UISprite>().spriteName = "BrushSizeColorPrev";
			eraserBtn.GetComponent<UISprite>().spriteName = "ErasorBtn";
		} else {
			annotationBtn.spriteName = "AnnotationBtnUp";
			textBtn.spriteName = "TextBtnDown";
			colorSizePrev.GetComponent<UISprite>().spriteName = "FontSizeColorPrev";
			eraserBtn.GetComponent<UISprite>().spriteName = "TrashButton";
			modeManager.ShowMessage(MessageStrings.GetMessage("KEYBOARD_HELP_MSG"));
		}
		if (eraserMode) {
			ToggleEraser ();
		}
	}

	public void SetEditingText() {
		// Toggles only when not already in the wanted mode, so repeated calls are harmless.
		if (!isKeyboardMode) {
			ToggleTextEditor();
		}
	}

	public void SetDrawing() {
		if (isKeyboardMode) {
			ToggleTextEditor();
		}
	}

	public bool IsEditingText() {
		return isKeyboardMode;
	}

	public GameObject GetAnnotationGO() {
		return annotation;
	}

	public Vector3 GlassPosition() {
		return lastGlassPosition;
	}
}
