/*
 * Drives a history timeline scene in which each ruler is a map holding timeline events. Initialize
 * wraps each TimelineRuler under SceneObjects in a MapObject that records its starting center,
 * viewing distance and selector range. It then opens IdadeModernaMap. Each frame, Update compares
 * the selector interval with every event's year range on the selected map and turns events on or
 * off. When any of them change, EventsShowingChanged moves the map's center to the visible events
 * and resizes the viewing distance to fit them. Clicking a ruler switches maps. Clicking an event,
 * or choosing a lesson step, leads to ShowEvent, which moves the selector and the camera to that
 * event. lastSelection is shared by these paths so that automatic camera moves wait while a
 * selection settles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IdadeModernaTimelineUniqueManager : UniqueLessonManager, HistoryTimelineUniqueInterface
{
    TimelineSelector selector;
    UISprite timelineSprite;
    /// <summary>
    /// Time of the last selection made in code. EventsShowingChanged moves the camera only when
    /// more than 0.2 s have passed since this time.
    /// </summary>
    float lastSelection = -1;

    List<MapObject> maps;
    MapObject selected;

    GameObject mapSelectorUp;
    GameObject mapSelectorDown;

    protected override void Initialize()
    {
        GameObject.Find("MainMenuBtn").name = "HistoriaMundialMainBtn";
        selector = GameObject.Find("TimelineSelector").GetComponent<TimelineSelector>();
        selector.Init();

        maps = new List<MapObject>();
        //put maps in a list
        foreach (TimelineRuler ruler in GameObject.Find("SceneObjects").GetComponentsInChildren<TimelineRuler>(true))
        {
            MapObject map = new MapObject();
            map.mapSO = ruler.GetComponent<SelectableObject>();
            map.originalCenter = map.mapSO.GetCenter().position;
            map.originalDistance = map.mapSO.idealObservationDistance;
            map.minSelectorPosition = ruler.minDatePercentage;
            map.maxSelectorPosition = ruler.maxDatePercentage;
            map.parentMap = ruler.parentRuler;
            maps.Add(map);
        }

        timelineSprite = GameObject.Find("TimelineBackground").GetComponent<UISprite>();

        cameraHover.MoveCameraToSpot(GameObject.Find("WorldViewSpot"));

        // Set 0.2 s ahead, so automatic camera moves stay blocked until Time.time passes the
        // current time plus 0.4. This keeps the camera on WorldViewSpot while the first map
        // settles.
        lastSelection = Time.time + 0.2f;
        SelectMap("IdadeModernaMap");

        mapSelectorUp = GameObject.Find("TimelineSelectorUp");
        mapSelectorDown = GameObject.Find("TimelineSelectorDown");
        // The up and down selector objects are used as a pair: ShowMapSelectionMenu always shows
        // one and hides the other.
        mapSelectorUp.SetActive(false);

        cameraHover.SetZoomSensitivity(1.5f);
        cameraHover.SetTweenTime(1.5f);
    }

    public override void ObjectWasSelected(SelectableObject obj)
    {
        if (obj == null)
            return;

        // An annotation limits both its own angles and the camera to ±45 degrees. The camera
        // pivots on SceneCenter, and a new empty SceneCenter at the world origin is created if
        // none exists.
        if (obj.gameObject.name.StartsWith("Annotation"))
        {
            obj.minAngleX = -45;
            obj.minAngleY = -45;
            obj.maxAngleX = 45;
            obj.maxAngleY = 45;

            GameObject center = GameObject.Find("SceneCenter");
            if (center == null)
                center = new GameObject("SceneCenter");
            cameraHover.LimitCameraAngles(-45, 45, -45, 45, center.transform);
        }

        if (obj.gameObject.GetComponent<TimelineRuler>() != null)
            SelectMap(obj.gameObject.name);

        if (obj.gameObject.GetComponent<TimelineEvent>() != null)
        {
            // The decision uses the event's originalEvent. A lesson of -1 means the event is shown
            // directly. Any other value sends it through the topic manager as a lesson step. In
            // both cases the current selection is cleared first.
            TimelineEvent tEvent = obj.gameObject.GetComponent<TimelineEvent>().originalEvent;
            if(tEvent.lesson == -1)
            {
                selectManager.Select(null);
				StartCoroutine(ShowEvent(tEvent.gameObject.name, tEvent.gameObject.transform.parent.gameObject.name));
            }
            else
            {
                selectManager.Select(null);
                topicManager.SelectStep(tEvent.lesson, tEvent.part, tEvent.step);
            }
        }
    }

    public override bool ShouldLockCameraInput()
    {
        // While the selector is being dragged, camera input is locked so the drag does not also
        // move the camera.
        return selector.IsBeingDragged();
    }

    /// <summary>
    /// Activates only the ruler named mapName and hides every other one. The selector is limited to
    /// that ruler's range, its interval kept where it is as far as that range allows. If no name
    /// matches, selected keeps its old value but every map is hidden.
    /// </summary>
    public void SelectMap(string mapName)
    {
        foreach(MapObject map in maps)
        {
            if (map.mapSO.gameObject.name == mapName)
            {
                map.mapSO.gameObject.SetActive(true);
                selected = map;

                selector.LimitBounds(map.minSelectorPosition, map.maxSelectorPosition);
                selector.PositionSelectorAtPercentage((selector.GetLeftIntervalPercentage() + selector.GetRightIntervalPercentage()) * 0.5f);
            }
            else
            {
                map.mapSO.gameObject.SetActive(false);
            }
        }

        // The header sprite is named after the map with every "Map" replaced by "Header", so
        // "IdadeModernaMap" becomes "IdadeModernaHeader". This runs even when no map matched.
        timelineSprite.spriteName = mapName.Replace("Map", "Header");
    }

    void Update()
    {
        float left = selector.GetLeftIntervalPercentage();
        float right = selector.GetRightIntervalPercentage();
        bool changedEvents = false;

        //update which events are visible and which are not
        foreach (TimelineEvent tEvent in selected.mapSO.gameObject.GetComponentsInChildren<TimelineEvent>(true))
        {
            // An event is hidden only when the whole interval lies before its startYear or after
            // its endYear. Any overlap shows it. For example, an interval of 0.3–0.5 with an event
            // spanning 0.45–0.6 keeps the event shown. The years are compared directly with
            // selector percentages.
            if((left < tEvent.startYear && right < tEvent.startYear) || 
               (left > tEvent.endYear && right > tEvent.endYear))
            {
                //hidden
                if (tEvent.gameObject.activeInHierarchy)
                {
                    // Only real state changes set changedEvents, so recentering runs only on
                    // frames where the set of visible events changes.
                    tEvent.gameObject.SetActive(false);
                    changedEvents = true;
                }
            }
            else
            {
                //shown
                if (!tEvent.gameObject.activeInHierarchy)
                {
                    tEvent.gameObject.SetActive(true);
                    changedEvents = true;
                }
            }
        }

        if (changedEvents)
            EventsShowingChanged();

        // Drag sensitivity grows with camera distance: a distance of 10 gives 0.005 × 10 = 0.05.
        cameraHover.SetDragSensitivity(0.005f * cameraHover.distance);
    }

    public void ShowMapSelectionMenu(bool show)
    {
        mapSelectorUp.SetActive(show);
        mapSelectorDown.SetActive(!show);
    }

    void EventsShowingChanged()
    {
        // The new center is the mean of the visible events' centers. With no visible events it
        // falls back to the map's original center.
        Vector3 center = Vector3.zero;
        int nEvents = 0;

        foreach (TimelineEvent tEvent in selected.mapSO.gameObject.GetComponentsInChildren<TimelineEvent>(true))
        {
            if (tEvent.gameObject.activeInHierarchy)
            {
                center = center + tEvent.gameObject.GetComponent<SelectableObject>().GetCenter().position;
                nEvents++;
            }
        }

        //assign center
        if (nEvents == 0)
        {
            center = selected.originalCenter;
        }
        else
        {
            center = new Vector3(center.x / nEvents, center.y / nEvents, center.z / nEvents);
        }

        foreach (Transform trans in selected.mapSO.gameObject.GetComponentsInChildren(typeof(Transform), true))
        {
            // Only a direct child named "Center" of the selected map is moved. A deeper object
            // with the same name is left alone.
            if (trans.gameObject.name == "Center" && trans.parent == selected.mapSO.gameObject.transform)
            {
                trans.position = center;
            }
        }

        //assign distance
        Vector3 top = center;
        Vector3 bottom = center;
        Vector3 left = center;
        Vector3 right = center;

        foreach (TimelineEvent tEvent in selected.mapSO.gameObject.GetComponentsInChildren<TimelineEvent>(true))
        {
            if (tEvent.gameObject.activeInHierarchy)
            {
                //least x
                if (tEvent.gameObject.GetComponent<SelectableObject>().GetCenter().position.x < left.x)
                    left = tEvent.gameObject.GetComponent<SelectableObject>().GetCenter().position;

                //most x
                if (tEvent.gameObject.GetComponent<SelectableObject>().GetCenter().position.x > right.x)
                    right = tEvent.gameObject.GetComponent<SelectableObject>().GetCenter().position;

                //least y
                if (tEvent.gameObject.GetComponent<SelectableObject>().GetCenter().position.y < bottom.y)
                    bottom = tEvent.gameObject.GetComponent<SelectableObject>().GetCenter().position;

                //most y
                if (tEvent.gameObject.GetComponent<SelectableObject>().GetCenter().position.y > top.y)
                    top = tEvent.gameObject.GetComponent<SelectableObject>().GetCenter().position;
            }
        }

        //assign distance
        if (nEvents == 0)
        {
            selected.mapSO.idealObservationDistance = selected.originalDistance;
        }
        else
        {
            // For example, a minObservationDistance of 2 with a spread of 4 wide by 1 high gives 2
            // × 1.5 + max(4, 1) = 7.
            selected.mapSO.idealObservationDistance = selected.mapSO.minObservationDistance * 1.5f + Mathf.Max(right.x - left.x, top.y - bottom.y);
        }

        // Inside the 0.2 s after a selection, such as the wait in ShowEvent, this automatic
        // look-at is skipped so it does not override the camera target set there.
        if (Time.time - lastSelection > 0.2f)
            cameraHover.LookAtSelectableObject(selected.mapSO);
    }

    public override void StepWasSelected(int lesson, int part, int step)
    {
        //get all events with this step
        foreach(TimelineEvent tEvent in GameObject.Find("SceneObjects").GetComponentsInChildren<TimelineEvent>(true))
        {
            // Every event tagged with this lesson, part and step starts its own ShowEvent
            // coroutine.
            if(tEvent.lesson == lesson && tEvent.part == part && tEvent.step == step)
            {
                StartCoroutine(ShowEvent(tEvent.gameObject.name, tEvent.gameObject.transform.parent.gameObject.name));
            }
        }
    }

    IEnumerator ShowEvent(string eventName, string mapName)
    {
        cameraHover.MoveCameraToSpot(GameObject.Find("WorldViewSpot"));

        foreach (TimelineEvent timeEvent in GameObject.Find("SceneObjects").GetComponentsInChildren<TimelineEvent>(true))
        {
            // Matching on the parent's name as well as the event's name picks the event on the
            // intended map when more than one map holds an event with the same name.
            if (timeEvent.gameObject.name == eventName && timeEvent.gameObject.transform.parent.gameObject.name == mapName)
            {
                SelectMap(mapName);
                // Putting the selector on the middle of the event's year range makes Update show
                // the event on the next frames.
                selector.PositionSelectorAtPercentage((timeEvent.startYear + timeEvent.endYear) * 0.5f);
                lastSelection = Time.time;
                // The timestamp and the 0.2 s wait let Update recenter the map with automatic
                // camera moves held back. The camera then looks at the event itself, and break
                // stops after the first match.
                yield return new WaitForSeconds(0.2f);
                cameraHover.LookAtSelectableObject(timeEvent.gameObject.GetComponent<SelectableObject>());
                break;
            }
        }
    }
}
