/*
 * Runs a history timeline lesson in which several maps, each marked by a TimelineRuler, share one
 * TimelineSelector interval. SelectMap activates one map and stores it in selected. From then on,
 * Update shows each of that map's TimelineEvent children only while its year span overlaps the
 * interval. When the visible set changes, the map's center and viewing distance are recomputed
 * around the visible events. Lesson steps and event clicks are routed to ShowEvent, which selects
 * the map, moves the selector and then aims the camera. The lastSelection timestamp keeps the
 * automatic map framing from overriding that aim.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IdadeAntigaTimelineUniqueManager : UniqueLessonManager, HistoryTimelineUniqueInterface
{
    /// <summary>
    /// Supplies the interval that decides which events show. While it is dragged, camera input is
    /// locked.
    /// </summary>
    private TimelineSelector selector;
    private UISprite timelineSprite;
    /// <summary>
    /// Holds one entry per map found at startup, including inactive maps.
    /// </summary>
    List<MapObject> maps;
    MapObject selected;
    GameObject mapSelectorUp;
    GameObject mapSelectorDown;

    /// <summary>
    /// Records the time of the last explicit camera target. EventsShowingChanged only reframes the
    /// map once more than 0.2 s have passed since then.
    /// </summary>
    float lastSelection = -1.0f;
    protected override void Initialize ()
    {
        GameObject.Find("MainMenuBtn").name = "HistoriaMundialMainBtn";
        selector = GameObject.Find("TimelineSelector").GetComponent<TimelineSelector>();
        // Init is called before the selector's bounds and position are used, by SelectMap below.
        selector.Init();
        maps = new List<MapObject>();
        TimelineRuler[] gamemaps = GameObject.Find("SceneObjects").GetComponentsInChildren<TimelineRuler>(true);
        foreach(TimelineRuler m  in gamemaps)
        {
            MapObject mapObject = new MapObject();
            mapObject.mapSO = m.GetComponent<SelectableObject>();
            // The map's starting center and observation distance are kept as the fallback framing
            // for when no events are visible.
            mapObject.originalCenter = mapObject.mapSO.GetCenter().position;
            mapObject.originalDistance = mapObject.mapSO.idealObservationDistance;
            // These two values become the selector bounds whenever this map is selected.
            mapObject.minSelectorPosition = m.minDatePercentage;
            mapObject.maxSelectorPosition = m.maxDatePercentage;
            mapObject.parentMap = m.parentRuler;
            maps.Add(mapObject);
        }
        timelineSprite = GameObject.Find("TimelineBackground").GetComponent<UISprite>();

        cameraHover.MoveCameraToSpot(GameObject.Find("WorldViewSpot"));
        
        // Setting the timestamp 0.2 s ahead holds off automatic map framing for about 0.4 s, so
        // the world-view camera move is kept.
        lastSelection = Time.time+0.2f;

        // This must run before the first Update, because Update reads selected without a null
        // check.
        SelectMap("IdadeAntigaMap");

        mapSelectorUp = GameObject.Find("TimelineSelectorUp");
        mapSelectorDown = GameObject.Find("TimelineSelectorDown");
        mapSelectorUp.SetActive(false);
        cameraHover.SetZoomSensitivity(1.5f);
        cameraHover.SetTweenTime(1.5f);
    }

    public override void ObjectWasSelected(SelectableObject obj)
    {
        if(obj == null)
            return;
        // For annotations, the object's own angle limits and the camera's limits are both set to
        // ±45° around SceneCenter, which is created if it is missing.
        if(obj.gameObject.name.StartsWith("Annotation"))
        {
            obj.minAngleX = -45.0f;
            obj.minAngleY = -45.0f;
            obj.maxAngleX = 45.0f;
            obj.maxAngleY = 45.0f;

            GameObject center = GameObject.Find("SceneCenter");
            if(center == null)
            {
                center = new GameObject("SceneCenter");
            }
            cameraHover.LimitCameraAngles(-45.0f, 45.0f, -45.0f, 45.0f, center.transform);
        }

        if(obj.gameObject.GetComponent<TimelineRuler>() != null)
        {
            SelectMap(obj.gameObject.name);
        }

        if(obj.gameObject.GetComponent<TimelineEvent>() != null)
        {
            // Acts on originalEvent, not on the clicked component. The selection is cleared first
            // in both branches.
            TimelineEvent evt = obj.gameObject.GetComponent<TimelineEvent>().originalEvent;
            // A lesson of -1 means the event has no lesson step, so it is shown on its map
            // directly. Otherwise the topic manager is asked to select that step.
            if(evt.lesson == -1)
            {
                selectManager.Select(null);
                StartCoroutine(ShowEvent(evt.gameObject.name, evt.gameObject.transform.parent.gameObject.name));
            }
            else
            {
                selectManager.Select(null);
                topicManager.SelectStep(evt.lesson, evt.part, evt.step);
            }
        }
    }
    public override bool ShouldLockCameraInput()
    {
        // This keeps a drag on the timeline from also moving the camera.
        return selector.IsBeingDragged();
    }

    public void SelectMap(string mapName)
    {
        
        // Every other map is deactivated. If no name matches, all maps end up inactive and
        // selected still refers to the old map.
        foreach(MapObject m in maps)
        {
            if(m.mapSO.gameObject.name == mapName)
            {
                m.mapSO.gameObject.SetActive(true);
                selected = m;
                selector.LimitBounds(m.minSelectorPosition, m.maxSelectorPosition);
                // The selector is re-centred in its interval after the new bounds apply. Callers
                // may move it again afterwards.
                selector.PositionSelectorAtPercentage((selector.GetLeftIntervalPercentage()+selector.GetRightIntervalPercentage())*0.5f);
            }
            else
            {
                m.mapSO.gameObject.SetActive(false);
            }
        }

        // Every "Map" in the name is replaced, so "IdadeAntigaMap" selects the sprite
        // "IdadeAntigaHeader".
        timelineSprite.spriteName = mapName.Replace("Map", "Header");

    }
    void Update()
    {
        float leftInt = selector.GetLeftIntervalPercentage();
        float rightInt = selector.GetRightIntervalPercentage();

        bool eventsChanged = false;
        TimelineEvent[] events = selected.mapSO.gameObject.GetComponentsInChildren<TimelineEvent>(true);
        foreach(TimelineEvent e in events)
        {
            // An event is hidden only if both interval ends fall before its startYear or both fall
            // after its endYear. For example, with an interval of 0.3–0.4, an event spanning
            // 0.35–0.5 stays shown, while one spanning 0.5–0.6 is hidden.
            if(((leftInt < e.startYear && rightInt < e.startYear)) || ((leftInt > e.endYear && rightInt > e.endYear)))
            {
                // The active state is changed only when it differs, so eventsChanged is set only
                // on a real change and the refit below does not run every frame.
                if(e.gameObject.activeInHierarchy)
                {
                    e.gameObject.SetActive(false);
                    eventsChanged = true;
                }
            }
            else
            {
                if(!e.gameObject.activeInHierarchy)
                {
                    e.gameObject.SetActive(true);
                    eventsChanged = true;
                }
            }
        }

        if(eventsChanged)
        {
            EventsShowingChanged();
        }

        // Drag speed scales with zoom: a distance of 2 gives a sensitivity of 0.01.
        cameraHover.SetDragSensitivity(0.005f * cameraHover.distance);
        
    }

    public void ShowMapSelectionMenu(bool show)
    {
        mapSelectorUp.SetActive(show);
        mapSelectorDown.SetActive(!show);
    }

    void EventsShowingChanged()
    {
        Vector3 midPoint = Vector3.zero;
        int active = 0;
        // Passing true includes events that are currently hidden, and the loop keeps only the
        // active ones.
        TimelineEvent[] events = selected.mapSO.gameObject.GetComponentsInChildren<TimelineEvent>(true);
        foreach(TimelineEvent e in events)
        {
            if(e.gameObject.activeInHierarchy)
            {
                midPoint = midPoint + e.gameObject.GetComponent<SelectableObject>().GetCenter().position;
                active++;
            }
               
        }
        // With no visible events, the map returns to its stored center. Otherwise the center is
        // the mean of the visible event centers.
        if(active == 0)
        {
            midPoint = selected.originalCenter;
        }
        else
        {
            midPoint = new Vector3(midPoint.x/active,midPoint.y/active,midPoint.z/active);
        }

        Component[] children = selected.mapSO.gameObject.GetComponentsInChildren(typeof(Transform), true);
        foreach (Transform c in children)
        {
           // Only a "Center" that is a direct child of the map is moved, so same-named objects
           // deeper in the hierarchy are left alone.
           if(c.gameObject.name == "Center" && c.parent == selected.mapSO.gameObject.transform)
            {
                c.position = midPoint;
            }
        }

        // The extremes start at the midpoint, so the measured spread always includes it.
        Vector3 top = midPoint;
        Vector3 bottom = midPoint;
        Vector3 left = midPoint;
        Vector3 right = midPoint;
        foreach(TimelineEvent e in events)
        {
            if(e.gameObject.activeInHierarchy)
            {
                if(e.gameObject.GetComponent<SelectableObject>().GetCenter().position.x < left.x)
                {
                    left = e.gameObject.GetComponent<SelectableObject>().GetCenter().position;
                }
                if(e.gameObject.GetComponent<SelectableObject>().GetCenter().position.x > right.x)
                {
                    right = e.gameObject.GetComponent<SelectableObject>().GetCenter().position;
                }
                if(e.gameObject.GetComponent<SelectableObject>().GetCenter().position.y < bottom.y)
                {
                    bottom = e.gameObject.GetComponent<SelectableObject>().GetCenter().position;
                }
                if(e.gameObject.GetComponent<SelectableObject>().GetCenter().position.y > top.y)
                {
                    top = e.gameObject.GetComponent<SelectableObject>().GetCenter().position;
                }
            }
        }
        if(active == 0)
        {
            selected.mapSO.idealObservationDistance = selected.originalDistance;
        }
        else
        {
            // The distance is 1.5 × minObservationDistance plus the larger of the width and height
            // of the visible events. For example, a minimum of 2 with x from −1 to 3 and a height
            // of 2 gives 3 + 4 = 7.
            selected.mapSO.idealObservationDistance = selected.mapSO.minObservationDistance * 1.5f + Mathf.Max(right.x - left.x, top.y - bottom.y);
        }
     
        // Right after ShowEvent this is skipped, so the event-level camera target wins over
        // framing the whole map.
        if(Time.time - lastSelection > 0.2f)
            cameraHover.LookAtSelectableObject(selected.mapSO);
    }

    public override void StepWasSelected(int lesson, int part, int step)
    {
        // Lesson 0, part 1, steps 0–19 each show a fixed event on IdadeAntigaMap. Parts 3, 4 and 5
        // switch maps and place the selector. Any other step falls through to a search by the
        // event's own lesson, part and step fields.
        if(lesson == 0 && part == 1 && step == 0) //Oriente
        {
            StartCoroutine(ShowEvent("Oriente1MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 1)
        {
            StartCoroutine(ShowEvent("Greece1MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 2)
        {
            StartCoroutine(ShowEvent("Oriente2MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 3)
        {
            StartCoroutine(ShowEvent("AfricaAmerica2MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 4)
        {
            StartCoroutine(ShowEvent("Oriente4MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 5)
        {
            StartCoroutine(ShowEvent("Oriente5MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 6)
        {
            StartCoroutine(ShowEvent("AfricaAmerica3MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 7)
        {
            StartCoroutine(ShowEvent("Oriente6MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 8)
        {
            StartCoroutine(ShowEvent("Greece2MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 9)
        {
            StartCoroutine(ShowEvent("Oriente7MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 10)
        {
            StartCoroutine(ShowEvent("Greece3MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 11)
        {
            StartCoroutine(ShowEvent("Rome2MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 12)
        {
            StartCoroutine(ShowEvent("Oriente8MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 13)
        {
            StartCoroutine(ShowEvent("Rome3MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 14)
        {
            StartCoroutine(ShowEvent("Greece4MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 15)
        {
            StartCoroutine(ShowEvent("Greece8MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 16)
        {
            StartCoroutine(ShowEvent("Rome5MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 17)
        {
            StartCoroutine(ShowEvent("Rome7MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 18)
        {
            StartCoroutine(ShowEvent("Rome8MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 1 && step == 19)
        {
            StartCoroutine(ShowEvent("Rome9MapEvent", "IdadeAntigaMap"));
        }
        else if(lesson == 0 && part == 4 && step == 0)
        {
            SelectMap("RomeMap");
            selector.PositionSelectorAtPercentage(0.0f);
        }
        else if(lesson == 0 && part == 3 && step == 0)
        {
            SelectMap("GreeceMap");
            selector.PositionSelectorAtPercentage(0.0f);
        }
        else if(lesson == 0 && part == 5 && step == 1)
        {
            SelectMap("AfricaAmericaMap");
            selector.PositionSelectorAtPercentage(0.7f);
        }
        else
        {
            // Every matching event starts its own ShowEvent. A step with no matching event does
            // nothing.
            TimelineEvent[] events = GameObject.Find("SceneObjects").GetComponentsInChildren<TimelineEvent>(true);
            foreach (TimelineEvent e in events)
            {
                if(e.lesson == lesson && e.part== part && e.step == step)
                {
                    StartCoroutine(ShowEvent(e.gameObject.name, e.transform.parent.gameObject.name) );
                }
            }
        }
    }
    IEnumerator ShowEvent(string eventName, string mapName)
    {
        cameraHover.MoveCameraToSpot(GameObject.Find("WorldViewSpot"));
        TimelineEvent[] events = GameObject.Find("SceneObjects").GetComponentsInChildren<TimelineEvent>(true);
        foreach (TimelineEvent e in events)
        {
            // An event is matched by its name together with its parent map's name, so events with
            // the same name on different maps stay distinct. Only the first match is shown,
            // because of the break.
            if(e.gameObject.name == eventName && e.gameObject.transform.parent.gameObject.name == mapName)
            {
                
                SelectMap(mapName);
                // Placing the selector at the midpoint of the event's span makes the interval
                // overlap it, so the next Update shows the event.
                selector.PositionSelectorAtPercentage((e.startYear + e.endYear)*0.5f);
                // Stamping the time makes EventsShowingChanged skip its map framing during the 0.2
                // s wait. After the wait, the camera aims at the event itself.
                lastSelection = Time.time;
                yield return new WaitForSeconds(0.2f);
                cameraHover.LookAtSelectableObject(e.gameObject.GetComponent<SelectableObject>());
                break;
            }
        }
    }
}

/// <summary>
/// Per-map record built in Initialize: the map's selectable, its starting framing values and its
/// selector bounds.
/// </summary>
public class MapObject
{
    public SelectableObject mapSO;
    public float originalDistance;
    public Vector3 originalCenter;
    public float minSelectorPosition;
    public float maxSelectorPosition;
    public GameObject parentMap;
}
