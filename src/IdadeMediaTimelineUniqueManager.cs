/*
 * Drives the medieval timeline scene. The timeline selector's span decides each frame which events
 * of the current map are visible, and changes to that set reframe the map for the camera.
 * Initialize collects the maps from their TimelineRulers and opens IdadeMediaMap. Clicks on
 * rulers, annotations and events are routed through ObjectWasSelected. Lesson steps either jump to
 * one event through the ShowEvent coroutine or open a sub-map with the selector at its start;
 * lastSelection keeps the automatic map framing from overriding a jump's own camera move.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IdadeMediaTimelineUniqueManager : UniqueLessonManager, HistoryTimelineUniqueInterface {
	
	private TimelineSelector selector;
	private UISprite timelineSprite;
	/// <summary>
	/// Built once in Initialize; only maps listed here can be picked by SelectMap.
	/// </summary>
	private List<MapObject> maps;
	/// <summary>
	/// Update reads this every frame, so a failed first SelectMap leaves it null.
	/// </summary>
	private MapObject selected;
	
	private GameObject mapSelectorUp;
	private GameObject mapSelectorDown;
	
	/// <summary>
	/// EventsShowingChanged frames the whole map only when more than 0.2 seconds have passed since
	/// this time.
	/// </summary>
	private float lastSelection = -1;
	
	protected override void Initialize(){
		GameObject.Find("MainMenuBtn").name = "HistoriaMundialMainBtn";
		
		selector = GameObject.Find("TimelineSelector").GetComponent<TimelineSelector>();
		selector.Init();
		
		maps = new List<MapObject>();
		// Includes inactive rulers, since every map except the selected one is kept inactive.
		foreach(TimelineRuler ruler in GameObject.Find("SceneObjects").GetComponentsInChildren<TimelineRuler>(true)){
			MapObject map = new MapObject();
			map.mapSO = ruler.GetComponent<SelectableObject>();
			// These originals are restored by EventsShowingChanged when the selected span shows no
			// event.
			map.originalCenter = map.mapSO.GetCenter().position;
			map.originalDistance = map.mapSO.idealObservationDistance;
			map.minSelectorPosition = ruler.minDatePercentage;
			map.maxSelectorPosition = ruler.maxDatePercentage;
			map.parentMap = ruler.parentRuler;
			maps.Add(map);
		}
		
		timelineSprite = GameObject.Find("TimelineBackground").GetComponent<UISprite>();
		
		cameraHover.MoveCameraToSpot( GameObject.Find("WorldViewSpot") );
		
		// Pushed 0.2 seconds into the future, so map framing waits until 0.4 seconds after start
		// and the camera stays on WorldViewSpot meanwhile.
		lastSelection = Time.time + 0.2f;
		SelectMap("IdadeMediaMap");
		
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
		
		// Annotation objects are restricted to ±45 degrees of rotation around SceneCenter, which
		// is created empty at the origin if missing.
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
		
		// Relies on the ruler's object name equalling a map's name in maps.
		if(obj.gameObject.GetComponent<TimelineRuler>() != null){
			SelectMap(obj.gameObject.name);
		}
		
		if(obj.gameObject.GetComponent<TimelineEvent>() != null){
			// Lesson data lives on originalEvent. Lesson -1 shows the event at once; otherwise the
			// step is requested from the topic manager. Both clear the selection first.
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
	/// While the selector is dragged, the camera ignores input.
	/// </summary>
	public override bool ShouldLockCameraInput(){
		return selector.IsBeingDragged();	
	}
	
	/// <summary>
	/// Only the matching map stays active; the selector is limited to its minimum and maximum date
	/// percentages, centered, and the header sprite is renamed from Map to Header. No match
	/// deactivates all maps and leaves selected as it was.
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
			// Visible on any overlap with the interval. For an interval of 0.2 to 0.3, an event at
			// 0.25–0.5 shows, and one at 0.35–0.5 hides because both ends precede 0.35.
			if((start < ev.startYear && end < ev.startYear) || (start > ev.endYear && end > ev.endYear) ){
				// Only state changes flag centerUpdated, so the reframing runs once per change
				// rather than every frame.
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
		
		// Panning speed grows with zoom: at distance 100 the sensitivity is 0.5.
		cameraHover.SetDragSensitivity(0.005f*cameraHover.distance);
		
	}
	
	public void ShowMapSelectionMenu(bool show){
		mapSelectorUp.SetActive(show);
		mapSelectorDown.SetActive(!show);
	}
	
	/// <summary>
	/// Sets the map's direct Center child to the mean of the visible event centers. The viewing
	/// distance becomes 1.5 × minObservationDistance plus the larger of the events' width and
	/// height.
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
		
		// An empty set falls back to the stored original center instead of dividing by zero.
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
		
		// Seeding the extremes with the mean is harmless because the mean always lies between the
		// outermost events.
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
			// Example: minimum 8, events 40 wide and 60 tall: 12 + 60 = 72.
			selected.mapSO.idealObservationDistance = selected.mapSO.minObservationDistance*1.5f + Mathf.Max(right.x - left.x, top.y - bottom.y );	
		}
		// Held back right after startup or a ShowEvent jump, so the event-focused camera move is
		// not replaced.
		if(Time.time - lastSelection > 0.2f){
			cameraHover.LookAtSelectableObject(selected.mapSO);
		}
	}
	
	/// <summary>
	/// Lesson 0, part 0, steps 0 to 16 open fixed events on IdadeMediaMap. Lesson 1 (parts 0 or 1)
	/// and lesson 2, part 1, at step 0 switch to a sub-map and set the selector to percentage 0
	/// after SelectMap applies that map's bounds. Anything else scans all events for a matching
	/// lesson, part and step.
	/// </summary>
	public override void StepWasSelected (int lesson, int part, int step)
	{
		if(lesson == 0 && part == 0 && step == 0){StartCoroutine( ShowEvent("EuropaAltaIdadeMedia1MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 1){StartCoroutine( ShowEvent("EuropaAltaIdadeMedia2MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 2){StartCoroutine( ShowEvent("OutrasRegioes1MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 3){StartCoroutine( ShowEvent("OutrasRegioes2MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 4){StartCoroutine( ShowEvent("EuropaAltaIdadeMedia3MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 5){StartCoroutine( ShowEvent("EuropaAltaIdadeMedia6MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 6){StartCoroutine( ShowEvent("EuropaAltaIdadeMedia10MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 7){StartCoroutine( ShowEvent("EuropaBaixaIdadeMedia7MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 8){StartCoroutine( ShowEvent("OutrasRegioes3MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 9){StartCoroutine( ShowEvent("EuropaBaixaIdadeMedia2MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 10){StartCoroutine( ShowEvent("EuropaBaixaIdadeMedia3MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 11){StartCoroutine( ShowEvent("OutrasRegioes4MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 12){StartCoroutine( ShowEvent("OutrasRegioes5MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 13){StartCoroutine( ShowEvent("EuropaBaixaIdadeMedia4MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 14){StartCoroutine( ShowEvent("EuropaBaixaIdadeMedia12MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 15){StartCoroutine( ShowEvent("OutrasRegioes6MapEvent", "IdadeMediaMap") );}
		else if(lesson == 0 && part == 0 && step == 16){StartCoroutine( ShowEvent("EuropaBaixaIdadeMedia17MapEvent", "IdadeMediaMap") );}
		else if(lesson == 1 && (part == 0 || part == 1) && step == 0){SelectMap("EuropaAltaIdadeMediaMap");selector.PositionSelectorAtPercentage(0);}
		else if(lesson == 2 && part == 1 && step == 0){SelectMap("OutrasRegioesMap");selector.PositionSelectorAtPercentage(0);}
		else{
			foreach(TimelineEvent ev in GameObject.Find("SceneObjects").GetComponentsInChildren<TimelineEvent>(true)){
				if(ev.lesson == lesson && ev.part == part && ev.step == step){
					StartCoroutine(ShowEvent(ev.gameObject.name, ev.gameObject.transform.parent.gameObject.name));
				}
			}		
		}		
	}
	
	/// <summary>
	/// Sends the camera to WorldViewSpot, then finds the first event whose name and parent map name
	/// both match; without a match nothing else happens.
	/// </summary>
	IEnumerator ShowEvent(string eventName, string mapName){
		cameraHover.MoveCameraToSpot( GameObject.Find("WorldViewSpot") );
		
		foreach(TimelineEvent ev in GameObject.Find("SceneObjects").GetComponentsInChildren<TimelineEvent>(true)){
			if(ev.gameObject.name == eventName && ev.gameObject.transform.parent.gameObject.name == mapName){
				
				SelectMap(mapName);
				
				// Overrides SelectMap's centering with the midpoint of the event's span, e.g. 0.1
				// and 0.3 give 0.2.
				selector.PositionSelectorAtPercentage( ( ev.startYear + ev.endYear )*0.5f );
				
				// Setting the time before waiting makes the reframing triggered by this change
				// skip its camera move; after 0.2 seconds the camera turns to the event itself.
				lastSelection = Time.time;
				yield return new WaitForSeconds(0.2f);
				
				cameraHover.LookAtSelectableObject(ev.gameObject.GetComponent<SelectableObject>());
				break;
			}
		}
	}
	
}
