/*
 * Runs a lesson scene built from a timeline and maps. A draggable timeline selector picks a span,
 * and each frame the selected map's events are shown or hidden depending on whether their span
 * overlaps it. Initialize gathers one MapObject per TimelineRuler and opens IdadeContemporaneaMap.
 * Whenever the set of visible events changes, EventsShowingChanged moves the map's Center child
 * and its viewing distance so the camera frames those events. Event clicks and lesson steps both
 * end in the ShowEvent coroutine, and lastSelection holds back the map framing for 0.2 seconds
 * after a jump.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IdadeContemporaneaTimelineUniqueManager : UniqueLessonManager, HistoryTimelineUniqueInterface {
	
	private TimelineSelector selector;
	private UISprite timelineSprite;
	/// <summary>
	/// Filled once in Initialize; SelectMap searches only this list.
	/// </summary>
	private List<MapObject> maps;
	/// <summary>
	/// Update dereferences this every frame, so SelectMap must already have matched a map name.
	/// </summary>
	private MapObject selected;
	
	private GameObject mapSelectorUp;
	private GameObject mapSelectorDown;
	
	/// <summary>
	/// Time of the last jump; EventsShowingChanged moves the camera to the map only once more than
	/// 0.2 seconds have passed since it.
	/// </summary>
	private float lastSelection = -1;
	
	protected override void Initialize(){
		GameObject.Find("MainMenuBtn").name = "HistoriaMundialMainBtn";
		
		selector = GameObject.Find("TimelineSelector").GetComponent<TimelineSelector>();
		selector.Init();
		
		maps = new List<MapObject>();
		// Passing true also collects inactive rulers, which matters because SelectMap deactivates
		// every map but one.
		foreach(TimelineRuler ruler in GameObject.Find("SceneObjects").GetComponentsInChildren<TimelineRuler>(true)){
			MapObject map = new MapObject();
			map.mapSO = ruler.GetComponent<SelectableObject>();
			// Center and distance are kept so EventsShowingChanged can restore them when no event
			// is visible.
			map.originalCenter = map.mapSO.GetCenter().position;
			map.originalDistance = map.mapSO.idealObservationDistance;
			map.minSelectorPosition = ruler.minDatePercentage;
			map.maxSelectorPosition = ruler.maxDatePercentage;
			map.parentMap = ruler.parentRuler;
			maps.Add(map);
		}
		
		timelineSprite = GameObject.Find("TimelineBackground").GetComponent<UISprite>();
		
		cameraHover.MoveCameraToSpot( GameObject.Find("WorldViewSpot") );
		
		// Setting this 0.2 seconds ahead blocks map framing until 0.4 seconds after start.
		// Starting at t=10 gives 10.2: a change at t=10.3 yields 0.1 and is skipped, while one at
		// t=10.45 yields 0.25 and frames the map.
		lastSelection = Time.time + 0.2f;
		SelectMap("IdadeContemporaneaMap");
		
		mapSelectorUp = GameObject.Find("TimelineSelectorUp");
		mapSelectorDown = GameObject.Find("TimelineSelectorDown");
		
		mapSelectorUp.SetActive(false);
		
		cameraHover.SetZoomSensitivity(1.5f);
		cameraHover.SetTweenTime(1.5f);
	}
	
	public override void ObjectWasSelected(SelectableObject obj){
		
		if(obj == null){
			return;
		}
		
		// Annotations limit viewing to 45 degrees either way around SceneCenter, which is created
		// as an empty object at the origin if the scene lacks one.
		if(obj.gameObject.name.StartsWith("Annotation")){
			obj.minAngleX = -45;
			obj.minAngleY = -45;
			obj.maxAngleX = 45;
			obj.maxAngleY = 45;
			
			GameObject center = GameObject.Find("SceneCenter");
			if(center == null){
				center = new GameObject("SceneCenter");
			}
			
			cameraHover.LimitCameraAngles(-45, 45, -45, 45, center.transform);
		}
		
		// A ruler's object name must equal a map name in maps for the switch to happen.
		if(obj.gameObject.GetComponent<TimelineRuler>() != null){
			SelectMap(obj.gameObject.name);
		}
		
		if(obj.gameObject.GetComponent<TimelineEvent>() != null){
			// The clicked object's originalEvent holds the lesson data. Lesson -1 means the event
			// has no lesson step, so it is shown directly; other events go through the topic
			// manager.
			TimelineEvent ev = obj.gameObject.GetComponent<TimelineEvent>().originalEvent;
			
			if(ev.lesson == -1){
				
				selectManager.Select(null);
				StartCoroutine( ShowEvent(ev.gameObject.name, ev.gameObject.transform.parent.gameObject.name) );
				
			}else{
				
				selectManager.Select(null);
				topicManager.SelectStep(ev.lesson, ev.part, ev.step);
				
			}
			
		}
	}
	
	/// <summary>
	/// Locking camera input while the selector is dragged keeps the drag from also moving the
	/// camera.
	/// </summary>
	public override bool ShouldLockCameraInput(){
		return selector.IsBeingDragged();	
	}
	
	/// <summary>
	/// Activates the named map and deactivates the rest, then bounds the selector to that map's
	/// range and centers it. If no name matches, every map ends inactive and selected keeps its old
	/// value. The header sprite name comes from the map name, e.g. IdadeContemporaneaMap becomes
	/// IdadeContemporaneaHeader.
	/// </summary>
	public void SelectMap(string mapName){
		foreach(MapObject obj in maps){
			if(obj.mapSO.gameObject.name == mapName){
				obj.mapSO.gameObject.SetActive(true);
				selected = obj;
				
				selector.LimitBounds(obj.minSelectorPosition, obj.maxSelectorPosition);
				selector.PositionSelectorAtPercentage( ( selector.GetLeftIntervalPercentage() + selector.GetRightIntervalPercentage() )*0.5f );
				
			}else{
				obj.mapSO.gameObject.SetActive(false);
			}
		}
		timelineSprite.spriteName = mapName.Replace("Map","Header");
	}
	
	private void Update(){
		
		float start = selector.GetLeftIntervalPercentage();
		float end = selector.GetRightIntervalPercentage();
		
		bool centerUpdated = false;
		foreach(TimelineEvent ev in selected.mapSO.gameObject.GetComponentsInChildren<TimelineEvent>(true)){
			// An event is hidden only when the whole interval lies before its start or after its
			// end, so any overlap shows it. With an interval of 0.3 to 0.5, an event at 0.4–0.6
			// stays visible and one at 0.6–0.8 is hidden.
			if((start < ev.startYear && end < ev.startYear) || (start > ev.endYear && end > ev.endYear) ){
				// Toggling only on a real change keeps EventsShowingChanged, and its camera move,
				// from running every frame.
				if(ev.gameObject.activeInHierarchy){
					ev.gameObject.SetActive(false);
					centerUpdated = true;
				}
			}else{
				if(!ev.gameObject.activeInHierarchy){
					ev.gameObject.SetActive(true);
					centerUpdated = true;
				}
			}
		}
		
		if(centerUpdated){
			EventsShowingChanged();
		}
		
		// Drag sensitivity scales with distance, e.g. 0.005 × 200 = 1.0.
		cameraHover.SetDragSensitivity(0.005f*cameraHover.distance);
		
	}
	
	public void ShowMapSelectionMenu(bool show){
		mapSelectorUp.SetActive(show);
		mapSelectorDown.SetActive(!show);
	}
	
	/// <summary>
	/// Averages the centers of the visible events into the map's direct child named Center. The
	/// larger of the events' horizontal and vertical spread then sets how far the camera stands.
	/// </summary>
	private void EventsShowingChanged(){
		
		Vector3 center = Vector3.zero;
		int active = 0;
		
		foreach(TimelineEvent ev in selected.mapSO.gameObject.GetComponentsInChildren<TimelineEvent>(true)){
			
			if(ev.gameObject.activeInHierarchy){
				center += ev.gameObject.GetComponent<SelectableObject>().GetCenter().position;
				active++;
			}
			
		}
		
		// With nothing visible, the center captured at Initialize is used, which also avoids
		// dividing by zero.
		if(active == 0){
			center = selected.originalCenter;
		}else{
			center = new Vector3(center.x/active, center.y/active ,center.z/active);	
		}
		
		foreach(Transform t in selected.mapSO.gameObject.GetComponentsInChildren(typeof(Transform), true)){
			if(t.gameObject.name == "Center" && t.parent == selected.mapSO.gameObject.transform){
				t.position = center;	
			}
		}
		
		// Extremes start at the average, which lies within the events, so they end at the
		// outermost visible centers.
		Vector3 top = center;
		Vector3 bottom = center;
		Vector3 left = center;
		Vector3 right = center;
		
		foreach(TimelineEvent ev in selected.mapSO.gameObject.GetComponentsInChildren<TimelineEvent>(true)){
			
			if(ev.gameObject.activeInHierarchy){
				if(ev.gameObject.GetComponent<SelectableObject>().GetCenter().position.x < left.x){
					left = ev.gameObject.GetComponent<SelectableObject>().GetCenter().position;
				}
				
				if(ev.gameObject.GetComponent<SelectableObject>().GetCenter().position.x > right.x){
					right = ev.gameObject.GetComponent<SelectableObject>().GetCenter().position;
				}
				
				if(ev.gameObject.GetComponent<SelectableObject>().GetCenter().position.y < bottom.y){
					bottom = ev.gameObject.GetComponent<SelectableObject>().GetCenter().position;
				}
			
				if(ev.gameObject.GetComponent<SelectableObject>().GetCenter().position.y > top.y){
					top = ev.gameObject.GetComponent<SelectableObject>().GetCenter().position;
				}
			}
		}
		
		if(active == 0){
			selected.mapSO.idealObservationDistance = selected.originalDistance;
		}else{
			// Example: minObservationDistance 10 with events spanning x -20 to 30 and y -5 to 15
			// gives 15 + max(50, 20) = 65.
			selected.mapSO.idealObservationDistance = selected.mapSO.minObservationDistance*1.5f + Mathf.Max(right.x - left.x, top.y - bottom.y );	
		}
		if(Time.time - lastSelection > 0.2f){
			cameraHover.LookAtSelectableObject(selected.mapSO);
		}
	}
	
	/// <summary>
	/// Lesson 0, part 0, steps 0 to 18 map to fixed events on IdadeContemporaneaMap. Any other
	/// triple starts ShowEvent for every event under SceneObjects with that lesson, part and step,
	/// and does nothing if none match.
	/// </summary>
	public override void StepWasSelected (int lesson, int part, int step)
	{
		if(lesson == 0 && part == 0 && step == 0){StartCoroutine( ShowEvent("Europa1MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 1){StartCoroutine( ShowEvent("Europa4MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 2){StartCoroutine( ShowEvent("Americas3MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 3){StartCoroutine( ShowEvent("Europa5MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 4){StartCoroutine( ShowEvent("Americas2MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 5){StartCoroutine( ShowEvent("Mundo1MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 6){StartCoroutine( ShowEvent("Asia1MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 7){StartCoroutine( ShowEvent("Americas5MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 8){StartCoroutine( ShowEvent("Mundo3MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 9){StartCoroutine( ShowEvent("Mundo5MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 10){StartCoroutine( ShowEvent("Asia4MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 11){StartCoroutine( ShowEvent("Asia7MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 12){StartCoroutine( ShowEvent("Americas9MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 13){StartCoroutine( ShowEvent("Americas10MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 14){StartCoroutine( ShowEvent("Asia8MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 15){StartCoroutine( ShowEvent("Europa10MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 16){StartCoroutine( ShowEvent("Asia9MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 17){StartCoroutine( ShowEvent("Europa12MapEvent", "IdadeContemporaneaMap") );}
		else if(lesson == 0 && part == 0 && step == 18){StartCoroutine( ShowEvent("Mundo9MapEvent", "IdadeContemporaneaMap") );}
		else{
			foreach(TimelineEvent ev in GameObject.Find("SceneObjects").GetComponentsInChildren<TimelineEvent>(true)){
				if(ev.lesson == lesson && ev.part == part && ev.step == step){
					StartCoroutine(ShowEvent(ev.gameObject.name, ev.gameObject.transform.parent.gameObject.name));
				}
			}		
		}		
	}
	
	/// <summary>
	/// Matches an event by both its name and its parent map's name, and stops at the first match;
	/// if nothing matches, only the camera move to WorldViewSpot happens.
	/// </summary>
	IEnumerator ShowEvent(string eventName, string mapName){
		cameraHover.MoveCameraToSpot( GameObject.Find("WorldViewSpot") );
		
		foreach(TimelineEvent ev in GameObject.Find("SceneObjects").GetComponentsInChildren<TimelineEvent>(true)){
			if(ev.gameObject.name == eventName && ev.gameObject.transform.parent.gameObject.name == mapName){
				
				// SelectMap runs first so its bounds apply, and this call then replaces its
				// centering with the event's midpoint, e.g. a span of 0.4 to 0.6 gives 0.5.
				SelectMap(mapName);
				
				selector.PositionSelectorAtPercentage( ( ev.startYear + ev.endYear )*0.5f );
				
				// Recording the jump time suppresses the map framing caused by the visibility
				// change, and the 0.2-second wait outlasts that window before the camera looks at
				// the event.
				lastSelection = Time.time;
				yield return new WaitForSeconds(0.2f);
				
				cameraHover.LookAtSelectableObject(ev.gameObject.GetComponent<SelectableObject>());
				break;
			}
		}
	}
	
}
