/*
 * Drives the four history ages' timeline lessons through LessonScene and checks what the timeline
 * selector, the steps, clicks on events and the map menu do to the shown events, the header, the
 * maps and the camera. Each test calls Build with an age's manager and a callback that places maps
 * and events under SceneObjects through Map and Event. Build keeps the scene and the selector in
 * fields that every helper reads. The tests then act by sending messages, pressing Next or
 * double-clicking, let the scene run, and compare Visible, Header and Middle with values traced
 * from the events' year fractions.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HistoryTimelineTests
{
    /// <summary>
    /// Set by each Build; every helper below reads these, so a test must call Build first.
    /// </summary>
    LessonScene scene;
    TimelineSelector selector;

    // An age's scene: the 1000-pixel timeline bar with a selector a tenth of it wide, the map menu, WorldViewSpot and the maps.
    void Build<T>(string topic, Action<GameObject> maps) where T : UniqueLessonManager
    {
        // The callback runs while the scene is still under its inactive loading root, so the
        // timeline widgets and maps exist before any manager's Awake. The null leaves the
        // manager's fields unset, and topic serves as both the Portuguese and the English topic
        // file name.
        scene = LessonScene.Build<T>(objects =>
        {
            GameObject ui = LessonScene.Find("UI Root (2D)");
            foreach (GameObject w in new[] { LessonScene.Node(ui, "TimelineBackground", typeof(UISprite)), LessonScene.Node(ui, "TimelineSelector", typeof(UISprite), typeof(BoxCollider), typeof(TimelineSelector)) })
            {
                w.transform.localPosition = new Vector3(0f, 330f, 0f);
                // Sizes are in pixels, since LessonScene's widgets take their scale as their size.
                w.transform.localScale = new Vector3(w.name == "TimelineSelector" ? 100f : 1000f, 40f, 1f);
            }
            // The map menu's up and down arrows, found by name; the Contemporanea test checks
            // whether they are active.
            LessonScene.Node(ui, "TimelineSelectorUp"); LessonScene.Node(ui, "TimelineSelectorDown");
            GameObject spot = LessonScene.Node(objects, "WorldViewSpot");
            spot.transform.position = new Vector3(0f, 0f, 6f);
            // Turned 180° about y, the spot faces -z and looks back from 6 units at the maps laid
            // in the z = 0 plane.
            spot.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            maps(objects);
        }, null, topic, topic);
        // One second lets Start and the opening of the age's map finish before the test looks.
        scene.RunSeconds(1f);
        selector = LessonScene.Find<TimelineSelector>("TimelineSelector");
    }

    /// <summary>
    /// A map is a selectable 4×2 board with a Center child at its origin and a TimelineRuler
    /// spanning min to max as fractions of the whole timeline; parent links a region's ruler to the
    /// age map's ruler. The tests read Center to see where the map's framing point has moved.
    /// </summary>
    static GameObject Map(GameObject objects, string name, float min, float max, GameObject parent = null)
    {
        SelectableObject map = LessonScene.AddSelectable(objects, name, Vector3.zero, 1f);
        map.GetComponent<BoxCollider>().size = new Vector3(4f, 2f, 0.1f);
        // The camera frames a whole map at these distances; EmptyIntervalRestoresTheMapView
        // expects it 4 units from Center, the ideal distance.
        map.idealObservationDistance = 4f; map.maxObservationDistance = 8f;
        LessonScene.Node(map.gameObject, "Center");
        TimelineRuler ruler = map.gameObject.AddComponent<TimelineRuler>();
        ruler.minDatePercentage = min; ruler.maxDatePercentage = max; ruler.parentRuler = parent;
        return map.gameObject;
    }

    /// <summary>
    /// An event is a small selectable at (x, y), 0.1 off the map's plane on WorldViewSpot's side.
    /// Start and end use the ruler's fractions; lesson -1 marks an event with no step, like the
    /// Moderna test's Constantinopla, and otherwise lesson, part and step name its step.
    /// </summary>
    static TimelineEvent Event(GameObject map, string name, float start, float end, float x, float y, int lesson = -1, int part = 0, int step = 0)
    {
        SelectableObject so = LessonScene.AddSelectable(map, name, new Vector3(x, y, 0.1f), 0.3f);
        so.idealObservationDistance = 3f;
        TimelineEvent e = so.gameObject.AddComponent<TimelineEvent>();
        e.startYear = start; e.endYear = end;
        e.lesson = lesson; e.part = part; e.step = step;
        return e;
    }

    /// <summary>
    /// GetComponentsInChildren skips inactive objects, so this lists only the events the filter
    /// left active, in hierarchy order; with none it returns the empty string.
    /// </summary>
    string Visible() { return string.Join(",", scene.SceneObjects.GetComponentsInChildren<TimelineEvent>().Select(e => e.name)); }

    /// <summary>
    /// Each map sets its own header sprite on the timeline background, so this tells which map is
    /// selected.
    /// </summary>
    string Header() { return LessonScene.Find<UISprite>("TimelineBackground").spriteName; }

    /// <summary>
    /// Midpoint of the selector's interval; for example 0.3 and 0.48 give 0.39, the Moderna test's
    /// value.
    /// </summary>
    float Middle() { return (selector.GetLeftIntervalPercentage() + selector.GetRightIntervalPercentage()) * 0.5f; }

    static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual); }

    /// <summary>
    /// The hover target must sit exactly on the component, which is how a step or a click is seen
    /// to frame an event.
    /// </summary>
    void LooksAt(Component c) { Near(c.transform.position, scene.CameraHover.GetTarget().transform.position); }

    /// <summary>
    /// Double-clicks the object's projected origin, then gives the step change and camera move two
    /// seconds.
    /// </summary>
    void DoubleClick(Component c) { scene.DoubleClick(scene.ScreenPointOf(c.gameObject)); scene.RunSeconds(2f); }

    void Next() { LessonScene.Click("NextTopicBtn"); scene.RunSeconds(2f); }

    // The user drags the main camera with the mouse; returns how far it moved.
    float MouseDrag()
    {
        Vector3 before = scene.MainCamera.transform.position;
        UnityHost.SetMousePosition(new Vector3(300f, 500f, 0f));
        UnityHost.SetMouseButton(0, true);
        scene.Run(1);
        UnityHost.SetMousePosition(new Vector3(360f, 500f, 0f));
        scene.Run(1);
        UnityHost.SetMouseButton(0, false);
        scene.Run(1);
        return (scene.MainCamera.transform.position - before).magnitude;
    }

    // J41 (IdadeAntiga): the scene opens on the age's map; dragging the selector shows the events meeting it and refits the camera, which stays still meanwhile.
    [Fact]
    public void AntigaSelectorFiltersEventsAndRefitsCamera()
    {
        Build<IdadeAntigaTimelineUniqueManager>("Historia/IdadeAntiga", o =>
        {
            // Only the age map spans the whole timeline; RomeMap (0.5–1) is a region map under it
            // and must start hidden.
            GameObject map = Map(o, "IdadeAntigaMap", 0f, 1f);
            Event(map, "Oriente1MapEvent", 0f, 0.2f, -1.5f, 0.5f);
            Event(map, "Greece1MapEvent", 0.3f, 0.5f, 0f, -0.5f);
            Event(map, "Rome2MapEvent", 0.6f, 0.9f, 1.5f, 0.5f);
            Event(map, "Rome3MapEvent", 0.7f, 0.8f, 1.5f, -0.5f);
            Map(o, "RomeMap", 0.5f, 1f, map);
        });
        // The scene builds MainMenuBtn, so the history lesson is expected to have swapped it for
        // HistoriaMundialMainBtn by now.
        Assert.NotNull(GameObject.Find("HistoriaMundialMainBtn"));
        Assert.Null(GameObject.Find("MainMenuBtn"));
        Assert.Equal("IdadeAntigaHeader", Header());
        Assert.False(LessonScene.Find("RomeMap").activeSelf);
        // The opening interval meets only Greece1 (0.3–0.5); Oriente1 ends at 0.2 and both Rome
        // events start at 0.6 or later.
        Assert.Equal("Greece1MapEvent", Visible());

        // The selector is held from here until OnPress false, and the camera must not follow the
        // mouse meanwhile.
        selector.SendMessage("OnPress", true);
        selector.SendMessage("OnDrag", new Vector2(250f, 0f));
        scene.RunSeconds(2f);
        // An interval around 0.75 meets Rome2 (0.6–0.9) and Rome3 (0.7–0.8) but no longer Greece1.
        Assert.Equal(0.75f, Middle(), 3);
        Assert.Equal("Rome2MapEvent,Rome3MapEvent", Visible());
        // Center moves onto the met events' midpoint: both Rome events sit at x 1.5, their y of
        // 0.5 and -0.5 average to 0, and z 0.1 is the events' own offset.
        Near(new Vector3(1.5f, 0f, 0.1f), LessonScene.Find("IdadeAntigaMap").transform.Find("Center").position);
        Near(new Vector3(1.5f, 0f, 1.85f), scene.MainCamera.transform.position);
        Assert.Equal(0f, MouseDrag());
        selector.SendMessage("OnPress", false);
        Assert.True(MouseDrag() > 0.01f);
    }

    // J41 (IdadeMedia): Next runs the steps, each showing its event on its map (by hand or by the events' step); a region's step opens its map at its start.
    [Fact]
    public void MediaStepsShowTheirEventsAndMaps()
    {
        // Filled inside the callback so the test can later check what the camera looks at.
        TimelineEvent first = null, islam = null, franks = null;
        Build<IdadeMediaTimelineUniqueManager>("Historia/IdadeMedia", o =>
        {
            GameObject map = Map(o, "IdadeMediaMap", 0f, 1f);
            first = Event(map, "EuropaAltaIdadeMedia1MapEvent", 0f, 0.1f, -1.5f, 0.5f);
            Event(map, "EuropaAltaIdadeMedia2MapEvent", 0.2f, 0.3f, 0f, 0.5f);
            // The only event with a step: lesson 0, part 1, step 0.
            islam = Event(map, "OutrasRegioes1MapEvent", 0.6f, 0.7f, 1.5f, -0.5f, 0, 1, 0);
            GameObject europe = Map(o, "EuropaAltaIdadeMediaMap", 0f, 0.5f, map);
            franks = Event(europe, "Francos", 0f, 0.1f, -1f, 0f);
            Event(europe, "Lombardos", 0.3f, 0.4f, 1f, 0f);
        });
        Assert.Equal("IdadeMediaHeader", Header());
        Next();
        // After the first step only EuropaAltaIdadeMedia1 is active and the camera frames it.
        Assert.Equal("EuropaAltaIdadeMedia1MapEvent", Visible());
        LooksAt(first);
        Next();
        Next();
        Assert.Equal("OutrasRegioes1MapEvent", Visible());
        // Two more steps reach part 1; 0.65 is the middle of OutrasRegioes1's 0.6–0.7.
        Assert.Equal(0.65f, Middle(), 3);
        LooksAt(islam);
        Next();
        // The next step opens lesson 1, a region. Its map replaces the age map, its header shows,
        // and the interval starts at the region's minimum 0, meeting Francos (0–0.1) but not
        // Lombardos (0.3–0.4).
        Assert.Equal(1, scene.TopicManager.lesson);
        Assert.Equal("EuropaAltaIdadeMediaHeader", Header());
        Assert.False(LessonScene.Find("IdadeMediaMap").activeSelf);
        Assert.Equal(0f, selector.GetLeftIntervalPercentage(), 3);
        Assert.Equal("Francos", Visible());
    }

    // J41 (IdadeModerna): a click on an event goes to its step, which shows it; one on an event without a step shows it; one on the map selects it.
    [Fact]
    public void ModernaClicksOnEventsAndMap()
    {
        TimelineEvent reform = null, fall = null;
        Build<IdadeModernaTimelineUniqueManager>("Historia/IdadeModerna", o =>
        {
            GameObject map = Map(o, "IdadeModernaMap", 0f, 1f);
            reform = Event(map, "Europa1MapEvent", 0.3f, 0.48f, -1f, 0.5f, 0, 1, 0);
            fall = Event(map, "Constantinopla", 0.2f, 0.9f, 1f, 0.5f);
        });
        Assert.Equal("IdadeModernaHeader", Header());
        // An event with a step moves TopicManager to that step and selects nothing; centring on
        // 0.3–0.48 gives 0.39.
        DoubleClick(reform);
        Assert.Equal(new[] { 0, 1, 0 }, new[] { scene.TopicManager.lesson, scene.TopicManager.part, scene.TopicManager.step });
        Assert.Null(scene.SelectManager.selected);
        Assert.Equal(0.39f, Middle(), 3);
        LooksAt(reform);
        // Constantinopla has no step, so the click only shows it; its 0.2–0.9 also covers Europa1,
        // yet only Constantinopla stays active.
        DoubleClick(fall);
        Assert.Equal("Constantinopla", Visible());
        LooksAt(fall);
        SelectableObject map = LessonScene.Find<SelectableObject>("IdadeModernaMap");
        // This point lies below both events, which sit at y 0.5, but inside the 4×2 map, so the
        // map itself is hit and selected while the header stays the age's.
        scene.DoubleClick(scene.MainCamera.WorldToScreenPoint(new Vector3(0f, -0.7f, 0f)));
        scene.Run(1);
        Assert.Equal(map, scene.SelectManager.selected);
        Assert.Equal("Mapa da Idade Moderna", LessonScene.Find<UILabel>("SelectedObjectTitle").text);
        Assert.Equal("IdadeModernaHeader", Header());
    }

    // J41 (IdadeContemporanea): the map menu's buttons open it and pick a region's map by message; a click on a copied event goes to its original's step and map.
    [Fact]
    public void ContemporaneaMapMenuAndCopiedEvent()
    {
        TimelineEvent original = null, copy = null;
        Build<IdadeContemporaneaTimelineUniqueManager>("Historia/IdadeContemporanea", o =>
        {
            GameObject map = Map(o, "IdadeContemporaneaMap", 0f, 1f);
            original = Event(map, "Europa1MapEvent", 0.1f, 0.2f, -1f, 0f, 0, 0, 0);
            // The copy shares the original's name but sits on the Europa region map (0.5–1) with
            // its own years; originalEvent links the two.
            copy = Event(Map(o, "EuropaMap", 0.5f, 1f, map), "Europa1MapEvent", 0.5f, 0.6f, 0f, 0f);
            copy.originalEvent = original;
        });
        GameObject manager = LessonScene.Find("UniqueLessonManager");
        // The map menu starts closed, so its up arrow is inactive.
        Assert.False(LessonScene.Find("TimelineSelectorUp").activeSelf);
        manager.SendMessage("ShowMapSelectionMenu", true);
        Assert.True(LessonScene.Find("TimelineSelectorUp").activeSelf);
        Assert.False(LessonScene.Find("TimelineSelectorDown").activeSelf);
        // Choosing EuropaMap by message swaps map and header and centres the interval on 0.5–0.6,
        // giving 0.55.
        manager.SendMessage("SelectMap", "EuropaMap");
        manager.SendMessage("ShowMapSelectionMenu", false);
        scene.RunSeconds(2f);
        Assert.Equal("EuropaHeader", Header());
        Assert.False(LessonScene.Find("IdadeContemporaneaMap").activeSelf);
        Assert.Equal(0.55f, Middle(), 3);
        // The copy stands for its original: the click runs the original's step (0,0,0), brings
        // back the age map, leaves the copy inactive in the hierarchy and centres on 0.1–0.2,
        // giving 0.15.
        DoubleClick(copy);
        Assert.Equal(0, scene.TopicManager.step);
        Assert.True(LessonScene.Find("IdadeContemporaneaMap").activeSelf);
        Assert.False(copy.gameObject.activeInHierarchy);
        Assert.Equal(0.15f, Middle(), 3);
        LooksAt(original);
    }

    // Selector rule: a drag, a map switch and a step keep the interval inside the selected map's bounds.
    [Fact]
    public void SelectorStaysInsideTheMapBounds()
    {
        // RomeMap has no parent here; it is a plain second map bounded to 0.5–0.8.
        Build<IdadeAntigaTimelineUniqueManager>("Historia/IdadeAntiga", o => { Map(o, "IdadeAntigaMap", 0f, 1f); Map(o, "RomeMap", 0.5f, 0.8f); });
        // A 900-pixel drag to the left overshoots the timeline, and the interval is clamped with
        // its left edge at 0.
        selector.SendMessage("OnDrag", new Vector2(-900f, 0f));
        Assert.Equal(0f, selector.GetLeftIntervalPercentage(), 3);
        // Switching to RomeMap pulls the left edge up to its minimum 0.5.
        LessonScene.Find("UniqueLessonManager").SendMessage("SelectMap", "RomeMap");
        Assert.Equal(0.5f, selector.GetLeftIntervalPercentage(), 3);
        // A 900-pixel drag to the right is clamped so the right edge stops at RomeMap's 0.8.
        selector.SendMessage("OnDrag", new Vector2(900f, 0f));
        Assert.Equal(0.8f, selector.GetRightIntervalPercentage(), 3);
        // A step chosen through the manager also moves the interval, here to a middle of 0.55
        // within 0.5–0.8.
        scene.Lesson.StepWasSelected(0, 4, 0);
        Assert.Equal(0.55f, Middle(), 3);
    }

    // Filter rule: when the interval meets no event, the map's centre and distance come back and the camera frames the whole map.
    [Fact]
    public void EmptyIntervalRestoresTheMapView()
    {
        Build<IdadeAntigaTimelineUniqueManager>("Historia/IdadeAntiga", o =>
        {
            GameObject map = Map(o, "IdadeAntigaMap", 0f, 1f);
            Event(map, "Oriente1MapEvent", 0f, 0.2f, -1.5f, 0.5f);
            Event(map, "Greece1MapEvent", 0.45f, 0.5f, 1.5f, -0.5f);
        });
        // A 150-pixel drag to the left puts the interval in the gap between Oriente1's end (0.2)
        // and Greece1's start (0.45).
        selector.SendMessage("OnDrag", new Vector2(-150f, 0f));
        scene.RunSeconds(2f);
        Assert.Equal("", Visible());
        // Center returns to the map's origin, and the camera goes back to the map's ideal distance
        // of 4, straight in front of it.
        Near(Vector3.zero, LessonScene.Find("IdadeAntigaMap").transform.Find("Center").position);
        Near(new Vector3(0f, 0f, 4f), scene.MainCamera.transform.position);
    }
}
