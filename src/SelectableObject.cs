using UnityEngine;
using System.Collections.Generic;

/******
 * Every object that you can select in the scene, as well as
 * objects that will be part of the hierarchy menu, should have one of these.
 */

public class SelectableObject : MonoBehaviour {
	
	/////////////////////////////
	//private attributes
	
	// a reference to the child object that controls the highlight effect
	// (may remain null if no such object is found)
	private GameObject highlight;
	
	// a reference to the child object that controls center display
	// (may remain null if no such object is found)
	private GameObject center;
	
	// reference to the SelectManager object that exists in the scene
	private SelectManager selectManager;
	
	// reference to the UniqueLessonManager object that exists in the scene
	private UniqueLessonManager uniqueManager;
	
	
	//////////////////////
	//visible attributes
	
	// the unique id of the object in terms of the current lesson/module
	public string ID = string.Empty;
	
	// the name that will be shown
	private string displayName = string.Empty;
	
	// the text that will be shown when we watch their 3D tags
	private string tagText = string.Empty;
	
	// the text that will be shown when we watch their descriptions
	private string description = string.Empty;
	
	// the height order on the hierarchy menu, if they are supposed to appear there
	public int hierarchyOrder = -1;
	
	// the minimum rotation allowed around the x axis,
	// if they can be rotated.
	public float minAngleX = 0.0f;
	
	// the maximum rotation allowed around the x axis,
	// if they can be rotated.
	public float maxAngleX = 360.0f;
	
	// the minimum rotation allowed around the y axis,
	// if they can be rotated.
	public float minAngleY = -60.0f;
	
	// the maximum rotation allowed around the y axis,
	// if they can be rotated.
	public float maxAngleY = 60.0f;
	
	// the ideal distance to be at when we observe them
	// (NOTE: the distance transparency goes away when you get this close to the object)
	public float idealObservationDistance = 1.0f;

	// the minimum distance allowed between the camera and this object
	public float minObservationDistance = 0.5f;
	
	// the maximum distance allowed between the camera and this object
	public float maxObservationDistance = 4.0f;
	
	// the hitbox our receiver will detect while raycasting.
	// It can also be a list of hitboxes, if it's a object
	// that was built with multiple meshes.
	public List < GameObject > hitboxes;
	
	// the highlight our child Highlight will control,
	// if it is necessary to have more than one.
	public List < GameObject > highlights;
	
	// the color that the highlight is in now (in case we change it later)
	private string lastHighlightColor = string.Empty;
	
	// toggles whether this object can be highlighted or not.
	public bool canHighlight = true;
	
	// toggles whether the tag should appear or not
	public bool canShowTag = false;
	
	// toggles whether this object can be made transparent, thus
	// becoming an "electron cloud", or not
	public bool canAlpha = false;
	
	// toggles whether this object can show details, like the
	// cross section, or not
	public bool canShowDetail = false;
	
	// toggles whether this object can show an animation bar or not
	public bool showAnimationBar = false;
	
	// the GameObject that acts as an empty second target when watching this object.
	// If it's null, the class's transform will be the empty object.
	public GameObject cameraGuideForAnimation;
	
	// if it's assigned, it will be the object to guide the camera, if the second target is not assigned,
	// if cameraGuideForAnimation is null, the second target will be the object's transform,
	// if canAlpha is true, the first target, if it is not assigned, will be cameraGuideForAnimation,
	// and the second, if it is not assigned, will be this object's transform. 
	public GameObject cameraTargetForAnimation;
	
	// toggles if this object should appear at the hierarchy menu or not
	public bool shouldAppearAtHierarchyMenu = true;
	
	////////////
	//transparency control
	
	// the object that holds the data for swithcing the materials
	public TransparencySetup transparencySetup;
	
	// is it transparent?
	private bool isAlpha = false;
	
	///////////
	//detail control
	
	// the object that holds the data for switching the renderers
	public DetailSetup detailSetup;
	
	// is it showing the details? (e.g.: is it in cross section now?)
	private bool isShowingDetail = false;
	
	///////////////
	//utilities
	
	// an auxiliar variable that serves to store the utilities as a list of strings
	private List < string > utilities;
	
	///////////////
	//initialization
	
	// has it been initialized? It must be checked before running any method
	private bool initialized = false;
	
	// Implement Awake to open comunication with our object before any other method is called
	void Awake(){
		// Here's our comunication.
		// Now we can run any method we want! :)
		if(!initialized){
			// Other scripts may call the public methods before this Awake runs, and each of those
			// initializes lazily. The flag stops a second registration and a second set of hitbox
			// scripts.
			initialize();
		}
	}
	
	// all the "Awake" method stuff, so other methods can check if the object is initialized
	// without running Awake, which doesn't work somehow.
	void initialize(){
		// ok, now we are initialized!
		initialized = true;
		
		// initialize the attributes
		selectManager = GameObject.Find("SelectManager").GetComponent< SelectManager >();
		// Both managers must exist under exactly these names, because Find returns null otherwise
		// and initialization fails.
		uniqueManager = GameObject.Find("UniqueLessonManager").GetComponent< UniqueLessonManager >();
		
		// now we are busy! 
		// Meaning: we're putting us in the the SelectManager's list
		selectManager.RegisterSelectable(this);
		
		// reset the highlight
		highlight = null;
		
		// find objects named "Highlight" and "Center" in the child structure,
		// so we can keep updated about them. It will turn them off/one right at the beggining.
		Component[] children = GetComponentsInChildren(typeof(Transform), true);
		// Only direct children count. If several share a name, the last one found wins. A
		// Highlight child is used only when the highlights list is empty, so the list takes
		// precedence.
		foreach(Transform t in children){
			if(t.gameObject.name == "Center" && t.parent == transform){
				center = t.gameObject;
			} else if(t.gameObject.name == "Highlight" && t.parent == transform && highlights.Count == 0){
				highlight = t.gameObject;
			}
		}
		
		// select the right names for this lesson and language
		SetDisplayTexts();
		
		// set hitboxes to send click events to this object
		if(hitboxes != null){
			foreach(GameObject g in hitboxes){
				// Each hitbox gets its own HitboxScript pointing back here, so clicks on any
				// hitbox reach this object.
				g.AddComponent< HitboxScript >().sel = this;
			}
		}
		
		// add utilities
		utilities = new List < string >();
		// Utilities are always listed in the fixed order Tag, Highlight, Alpha, Detail.
		if(canShowTag){
			utilities.Add("Tag");
		}
		if(canHighlight){
			utilities.Add("Highlight");
		}
		if(canAlpha){
			utilities.Add("Alpha");
		}
		if(canShowDetail){
			utilities.Add("Detail");
		}
	}
	
	/// <summary>
	/// Recolours the outline, and the main colour where the shader has one, then shows or hides the
	/// highlight. A multi-highlight object runs this once per entry.
	/// </summary>
	public void HighlightSingle(bool isHighlighted, string color){
		
		if(!initialized){
			initialize();
		}
		// Stored even when nothing can be highlighted, so GetLastHighlightColor reports the last
		// request.
		lastHighlightColor = color;
		
		//is it a single-highlight object?
		if(highlight != null){
			//get all materials to be modified
			List< Renderer > children = new List< Renderer >();
			Renderer[] renderers = highlight.GetComponentsInChildren< Renderer >(true);
			foreach(Renderer r in renderers)
			{
				// Only renderers named with Highlight, or whose parent is, get recoloured. Other
				// renderers under the highlight object keep their colours.
				if(r.transform.parent.name.Contains( "Highlight" ) || r.name.Contains( "Highlight" ))
				{ 
					children.Add(r);
				}
			}
			
			//set the appropriate highlight color
			if(color == "yellow"){
				foreach(Renderer rend in children)
				{ 
                	// Reading material gives each renderer its own instance, so the shared asset
                	// is not recoloured.
                	rend.material.SetColor("_OutlineColor", Color.yellow);
					if(rend.material.HasProperty("_Color")){
                		// The existing alpha is carried over so that a fade or transparency
                		// already set is not undone.
                		rend.material.color = new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, rend.material.color.a);
					}
				}
			} else if(color == "blue"){
				foreach(Renderer rend in children)
				{ 
	                rend.material.SetColor("_OutlineColor", Color.blue);
					if(rend.material.HasProperty("_Color")){
                		rend.material.color = new Color(0.0f, 0.0f, 1.0f, rend.material.color.a);
					}
				}
			} else if(color == "green"){
				foreach(Renderer rend in children)
				{ 
                	rend.material.SetColor("_OutlineColor", Color.green);
					if(rend.material.HasProperty("_Color")){
                		rend.material.color = new Color(0.0f, 1.0f, 0.0f, rend.material.color.a);
					}
				}
			} else if(color == "red"){
				foreach(Renderer rend in children)
				{ 
                	rend.material.SetColor("_OutlineColor", Color.red);
					if(rend.material.HasProperty("_Color")){
                		rend.material.color = new Color(1.0f, 0.0f, 0.0f, rend.material.color.a);
					}
				}
			} else if(color == "orange"){
				foreach(Renderer rend in children)
				{ 
                	rend.material.SetColor("_OutlineColor", new Color(1.0f, 0.6f, 0.0f));
					if(rend.material.HasProperty("_Color")){
                		rend.material.color = new Color(1.0f, 0.6f, 0.0f, rend.material.color.a);
					}
				}
			} else if(color == "purple"){
				foreach(Renderer rend in children)
				{ 
                	rend.material.SetColor("_OutlineColor", new Color(1.0f, 0.0f, 1.0f));
					if(rend.material.HasProperty("_Color")){
                		rend.material.color = new Color(1.0f, 0.0f, 1.0f, rend.material.color.a);
					}
				}
			} else if(color == "lightBlue"){
				foreach(Renderer rend in children)
				{ 
					rend.material.SetColor("_OutlineColor", new Color(0.5f, 0.5f, 1.0f));
					if(rend.material.HasProperty("_Color")){
						rend.material.color = new Color(0.5f, 0.5f, 1.0f, rend.material.color.a);
					}
				}
			} else if(color == "lightGreen"){
				foreach(Renderer rend in children)
				{ 
					rend.material.SetColor("_OutlineColor", new Color(0.45f, 1.0f, 0.45f));
					if(rend.material.HasProperty("_Color")){
						rend.material.color = new Color(0.45f, 1.0f, 0.45f, rend.material.color.a);
					}
				}
			} else if(color == "pink"){
				foreach(Renderer rend in children)
				{ 
					rend.material.SetColor("_OutlineColor", new Color(1.0f, 0.5f, 0.5f));
					if(rend.material.HasProperty("_Color")){
						rend.material.color = new Color(1.0f, 0.5f, 0.5f, rend.material.color.a);
					}
				}
			} else if(color == "brown"){
				foreach(Renderer rend in children)
				{ 
					rend.material.SetColor("_OutlineColor", new Color(0.77f, 0.43f, 0.16f));
					if(rend.material.HasProperty("_Color")){
						rend.material.color = new Color(0.77f, 0.43f, 0.16f, rend.material.color.a);
					}
				}
			} else {
				// Any unrecognised name, including an empty one, falls back to yellow.
				foreach(Renderer rend in children)
				{ 
                	rend.material.SetColor("_OutlineColor", Color.yellow);
					if(rend.material.HasProperty("_Color")){
                		rend.material.color = new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, rend.material.color.a);
					}
				}
			}
			//set highlight's activeness according to the parameter
			highlight.SetActive(isHighlighted);
		}
		
		//is it a multi-highlight object?
		else if(highlights != null){
			// Each entry is borrowed into the highlight field so the single-object branch handles
			// it. The field is cleared afterwards so later calls come back to this branch. Empty or
			// destroyed entries are skipped, since borrowing them would come back here.
			foreach(GameObject g in highlights){
				if(g == null){
					continue;
				}
				highlight = g;
				HighlightSingle(isHighlighted, color);
			}
			highlight = null; //reset
		}
	}
	
	//exclusively to determine if a social highlight is active or not
	//it has to be called as little as possible, since it gets the active
	//children recursively all the time
	public bool IsHighlighted(){
		
		if(!initialized){
			initialize();
		}
		
		//is it a single-highlight or multi-highlights object?
		if(highlight != null){
			// Multi-highlight objects report only the first entry, since every entry is switched
			// together.
			return highlight.activeInHierarchy;
		} else if(highlights != null && highlights.Count != 0 && highlights[0] != null){
			return highlights[0].activeInHierarchy; 
		}
		//return false if the object is
		//not highlightable at all
		return false;
	}
	
	// returns the transform of the object that will be at the center when we 
	// observe it
	public Transform GetCenter(){
		// do we already know our center?
		if(center != null){
			return center.transform;
		} else{
			// try to find it
			Component[] children = GetComponentsInChildren(typeof(Transform), true);
			// While no Center child exists, every call searches again and then falls back to this
			// object's own transform.
			foreach(Transform t in children){
				if(t.gameObject.name == "Center" && t.parent == transform){
					center = t.gameObject;
				}
			}
			
			// is there an attached center?
			if(center != null){
				return center.transform;
			}
		} 
		
		return transform;
	}
	
	// returns the name for the object when referring to it as 
	// an element of the current lesson/module
	public string GetDisplayName(){

		if(!initialized){
			initialize();
		}

		return displayName;
	}
	
	public string GetTagText(){
		
		if(!initialized){
			initialize();
		}
		
		return tagText;
	}

	public string GetDescription(){

		if(!initialized){
			initialize();
		}

		return description;
	}
	
	// select the right names for this lesson and language
	void SetDisplayTexts(){
		
		List< LessonObject > lessonObjects = selectManager.GetLessonObjects();
		
		string id_to_compare = ID;
		// An empty ID falls back to the object's name, which is the same rule GetUniqueID uses.
		if(id_to_compare == string.Empty){
			id_to_compare = gameObject.name;
		}
		
		// If several lesson objects match, the last one wins. If none match, the texts stay empty.
		// The language index must be valid for each match.
		foreach(LessonObject o in lessonObjects){
			string id = o.ID;
			if(id == id_to_compare){
				tagText = o.languages[SelectableObjectsDisplayNames.GetLanguage()].tagText;
				description = o.languages[SelectableObjectsDisplayNames.GetLanguage()].description;
				displayName = o.languages[SelectableObjectsDisplayNames.GetLanguage()].displayName;
			}
		}
	}

	/// <summary>
	/// This is not initialization-guarded. If it runs before initialization, SetDisplayTexts later
	/// overwrites the name.
	/// </summary>
	public void SetDisplayName(string name){
		displayName = name;
	}
	
	// switch between the transparent and the non-transparent materials
	// of all the "Alphable Objects" hierarchy.
	public void SetTransparent(bool transparent){
		
		if(!initialized){
			initialize();
		}
		
		// do we allow ourselves to become transparent?
		if(!canAlpha){
			// When transparency is not allowed, isAlpha is left unchanged, so IsTransparent keeps
			// reporting false.
			return;
		}
		
		// ok...ok...are we going to become transparent?
		isAlpha = transparent;
		// Assigning material replaces whatever instance each renderer had, including any colour
		// changes made to it. transparencySetup must be filled in whenever canAlpha is on.
		if(transparent){
			foreach(AlphableObject a in transparencySetup.alphableObjects){
				foreach(Renderer o in a.objectsToSwitchMaterials){
					o.material = a.alphaMaterial;
				}
			}
			
		// no? Put back the solid materials, than!
		} else{
			foreach(AlphableObject a in transparencySetup.alphableObjects){
				foreach(Renderer o in a.objectsToSwitchMaterials){
					o.material = a.solidMaterial;
				}
			}
		}
	}
	
	// are we transparent?
	public bool IsTransparent(){
		// are we at least allowed to be transparent?
		if(canAlpha){
			// The stored flag is reported only while canAlpha is on.
			return isAlpha;
		}
		
		// if we can't, we aren't
		else{
			return false;
		}
	}
	
	// wether we should show details (enabling the renderer at the beginning,
	// visible part, disabling the renderer at the ending, stippled part)
	public void ShowDetail(bool show){
		
		if(!initialized){
			initialize();
		}
		
		// do we allow ourselves to show details?
		if(!canShowDetail){
			return;
		}
		
		// we don't care if we're already in this state
		if(isShowingDetail == show){
			// Repeating the current state returns here, so UniqueLessonManager is told only about
			// real changes.
			return;
		}
		
		// Showing detail hides the listed renderers and activates the extra objects, and hiding it
		// reverses both. detailSetup must be filled in whenever canShowDetail is on.
		isShowingDetail = show;
		
		// we're asked to show detail
		if(show){
			foreach(Renderer r in detailSetup.objectsToHide){
				r.enabled = false;
			}
			
			foreach(GameObject g in detailSetup.objectsToActivate){
				g.SetActive(true);
			}
		
		// we're asked not to show detail
		} else{
			foreach(Renderer r in detailSetup.objectsToHide){
				r.enabled = true;
			}
			
			foreach(GameObject g in detailSetup.objectsToActivate){
				g.SetActive(false);
			}
		}
		
		// notify our unique object that we made a change
		uniqueManager.CrossSectionHasChanged(this, show);
	}
	
	/// <summary>
	/// This stays false for objects that cannot show detail, since ShowDetail returns before
	/// setting the flag.
	/// </summary>
	public bool IsShowingDetail(){
		return isShowingDetail;
	}

	// for ease of use, we can turn off or on all highlights
	// at the same time here
	public void Highlight(bool highlight, string c){
		if(!initialized){
			initialize();
		}
		if(!canHighlight){
			return;
		}
		
		// This covers this object and every SelectableObject below it, inactive ones included.
		// Only this object's canHighlight is checked, not the children's.
		foreach(SelectableObject s in GetComponentsInChildren(typeof(SelectableObject), true)){
			s.HighlightSingle(highlight, c);
		}
	}
	
	//get the highlight color
	public string GetLastHighlightColor(){
		return lastHighlightColor;
	}
	
	// gets the list of utilities our object dispose
	public List < string > GetUtilities(){
		if(!initialized){
			initialize();
		}
		
		// The internal list itself is returned, so any change the caller makes to it affects this
		// object.
		return utilities;
	}
	
	// get the string that will serve as an unique identifier
	// for this object amongst all lesson/modules
	public string GetUniqueID(){
		// if there is an ID attributed, return that
		string result = ID;
		
		// otherwise, just take the name of the object
		if(result == string.Empty){
			result = gameObject.name; 
		}
		
		
		// return the name and the position as a single string.
		// NOTE: - We are adding the names of all parents too, until we hit
		//		   SceneObjects.
		result += "p" + transform.position.ToString();
		
		// are we at the topmost object?
		for(Transform t = transform.parent; t != null && t.gameObject.name != "SceneObjects"; t = t.parent){
			// put the name of this object
			result += t.gameObject.name;
		}
		
		// The result depends on position, so the ID changes if the object moves. Example: ID
		// "Valve" at (1.0, 2.0, 0.0) under "Pump", which sits under "SceneObjects", gives
		// "Valvep(1.0, 2.0, 0.0)Pump". Ancestors are appended nearest first, and SceneObjects
		// itself is left out.
		return result;
	}
}
