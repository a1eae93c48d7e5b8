/*
 * Lets a text label in the current annotation be dragged across the drawing surface, or tapped to
 * hand it to the keyboard manager for editing. References are looked up on the first Update rather
 * than in Start. Every frame, the annotation manager's state and the current mode decide whether
 * the trash button is shown and whether the label's collider is enabled. A press on the collider
 * starts a drag and puts the keyboard manager into its waiting state. On release, the total
 * distance moved decides between selecting the label and cancelling that wait.
 */
using UnityEngine;

public class AnnotationLabel : MonoBehaviour 
{
	private UILabel label;
	private AnnotationManager annotationManager;
	private ModeManager modeManager;
	private KeyboardManager keyboardManager;
	/// <summary>
	/// The annotation root, taken as this label's grandparent in the hierarchy. It is compared with
	/// the manager's current annotation to decide whether this label responds.
	/// </summary>
	private GameObject myAnnotation;
	private GameObject trashBtn;
	private BoxCollider box;
	private bool initialized = false;
	private bool beingDragged = false;
	/// <summary>
	/// Offset from the touched point on the glass to the label's position, taken at press time so
	/// the label keeps its offset under the finger instead of jumping to it.
	/// </summary>
	private Vector3 deltaTouch;
	/// <summary>
	/// Path length moved during the current drag. It is reset on each new press and compared with
	/// 0.005 on release.
	/// </summary>
	private float dragTotal = 0;
	private float sizeModifier = 1f;

	private void Initialize()
	{
		label = gameObject.GetComponent<UILabel>();
		annotationManager = GameObject.Find("AnnotationManager").GetComponent<AnnotationManager>();
		modeManager = GameObject.Find("ModeManager").GetComponent<ModeManager>();
		keyboardManager = GameObject.Find("KeyboardManager").GetComponent<KeyboardManager>();
		myAnnotation = transform.parent.parent.gameObject;
		box = gameObject.GetComponent<BoxCollider>();
		// Scans every Transform under the parent, the parent included, for one named "TrashLabel".
		// If several match, the last one found wins.
		foreach(Transform child in transform.parent.gameObject.GetComponentsInChildren(typeof(Transform)))
		{
			if(child.gameObject.name == "TrashLabel")
			{
				trashBtn = child.gameObject;
			}
		}
		// The trash button's scale grows with the manager's distance: a distance of 10 gives a
		// scale of 0.4 by 0.4.
		trashBtn.transform.localScale = new Vector3(0.04f, 0.04f, 1f)*annotationManager.distance;
		trashBtn.transform.position = transform.position;
		trashBtn.transform.rotation = transform.rotation;
		BoxCollider trashBox = trashBtn.GetComponent<BoxCollider>();
		// Keeps the collider's x and y size but flattens its depth to 0.01.
		trashBox.size = new Vector3(trashBox.size.x, trashBox.size.y, 0.01f);
		trashBtn.SetActive(false);
		initialized = true;
	}

	private void Update ()
	{
		if(!initialized)
		{
			// Lazy setup means all the scene lookups happen on the first frame this component
			// updates.
			Initialize();
		}
		
		// The trash button shows only when this label's annotation is the current one, the mode is
		// Annotation and the eraser is on.
		if((annotationManager.GetAnnotationGO() == myAnnotation) && (modeManager.GetMode() == ModeManager.Mode.Annotation) && (annotationManager.IsErasing()))
		{
			trashBtn.SetActive(true);
		}
		else
		{
			trashBtn.SetActive(false);
		}
		
		// Outside text editing on this annotation, the collider is disabled and the rest of Update
		// is skipped. A drag in progress is left as it was until editing resumes.
		if((annotationManager.GetAnnotationGO() != myAnnotation) || (modeManager.GetMode() != ModeManager.Mode.Annotation) || (annotationManager.IsEditingText() == false))
		{
			box.enabled = false;
			return;
		}
		else
		{
			box.enabled = true;
		}

		// label.gameObject.transform is this same transform, so the localScale.x terms cancel and
		// the width is relativeSize.x times sizeModifier. For relativeSize (3, 1), size becomes
		// (3, 1, 0.01) and center becomes (1.5, -0.5).
		float totalXFactor = sizeModifier/label.gameObject.transform.localScale.x;
		box.size = new Vector3(label.relativeSize.x*transform.localScale.x*totalXFactor, label.relativeSize.y, 0.01f);
		// The box is offset so it spreads right and downward from the pivot, with the pivot at its
		// top-left corner.
		box.center = new Vector3(label.relativeSize.x*transform.localScale.x*totalXFactor/2, (-box.size.y/2), box.center.z);
		
		if(!beingDragged)
		{
			bool clicked = false;
			Vector3 clickVector = Vector3.zero;
			if (Input.GetMouseButtonDown (0)) 
			{
				clicked = true;
				clickVector = Input.mousePosition ;
			}
			// Touch is checked after the mouse, so if both start in one frame the touch position
			// is used.
			if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began) 
			{
				clicked = true;
				clickVector = Input.touches[0].position ;
			}

			if(clicked)
			{
				Ray ray = Camera.main.ScreenPointToRay (clickVector);
				RaycastHit hit;
				// The ray is tested only against this label's own collider, out to 500 units.
				if (box.Raycast (ray, out hit, 500f)) 
				{
					beingDragged = true;
					deltaTouch = transform.position - annotationManager.GetPointInGlass(clickVector);
					dragTotal = 0;
					// Tells the keyboard manager that a label interaction has begun, before the
					// release decides whether it was a tap.
					keyboardManager.WaitForLabel();
				}
			}
		}
		if(beingDragged)
		{
			bool released = Input.GetMouseButtonUp (0);
			if(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended)
			{
				released = true;
			}
			if(released)
			{
				beingDragged = false;
				// Less than 0.005 of travel counts as a tap and selects the label; anything more
				// counts as a move and ends the wait.
				if(dragTotal < 0.005f)
				{
					keyboardManager.SelectLabel(label);
				}
				else
				{
					keyboardManager.StopWaitingForLabel();
				}
			}
			else
			{
				Vector3 mousePosition = Vector3.zero;
				// The held mouse takes priority over the first touch. If neither is active, the
				// position stays at the screen origin and the label moves to the glass point under
				// that origin.
				if(Input.GetMouseButton (0)) 
				{
					mousePosition = Input.mousePosition ;
				}
				else if(Input.touchCount > 0)
				{
					mousePosition = Input.touches[0].position;
				}
				Vector3 previousPosition = transform.position;
				transform.position = annotationManager.GetPointInGlass(mousePosition) + deltaTouch;
				// Adds each frame's step, so dragging out and back still counts as movement even
				// when the label ends where it started.
				dragTotal = dragTotal + (previousPosition-transform.position).magnitude;
				// The trash button follows the label.
				trashBtn.transform.position = transform.position;
			}
		}
	}
}
