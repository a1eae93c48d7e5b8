/*
 * Tests for the animation and effect components, the screen-layout helpers, the sliding panel, the
 * scroll fades, the clock and data bar, and the HTML export. Each test resets UnityHost, builds
 * objects with the static helpers and advances simulated time through Run, which also fails the
 * test on any logged exception. Assertions then read renderer materials, transforms, anchor
 * offsets or files. The helpers hand out fresh materials and textures whose names the assertions
 * compare against, so each check can tell which frame or material is on screen.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class EffectsAndHelpersTests
{
    /// <summary>
    /// Every node built here is parentless, because LessonScene.Node gets a null parent.
    /// </summary>
    static GameObject Obj(string name, params Type[] components) { return LessonScene.Node(null, name, components); }

    /// <summary>
    /// Each material is named after its object, so a later name check can show whether a component
    /// has swapped it out.
    /// </summary>
    static Material Mat(string name) { return new Material(Shader.Find("Diffuse")) { name = name }; }

    /// <summary>
    /// Gives an object a MeshRenderer with its own named shared material before any effect
    /// component is added, so effects that read or replace the material find one already there.
    /// </summary>
    static GameObject Shown(string name, params Type[] more)
    {
        GameObject go = Obj(name, typeof(MeshRenderer));
        go.renderer.sharedMaterial = Mat(name);
        foreach (Type t in more) go.AddComponent(t);
        return go;
    }

    static TextureSwitcher Switcher(string name, params string[] frames)
    {
        TextureSwitcher s = Shown(name).AddComponent<TextureSwitcher>();
        // Frames are 2×2 textures known only by name, and the assertions compare these names.
        // Switcher "Sorted" receives them in reverse order to test its sorting.
        s.textures = Array.ConvertAll(frames, n => (Texture)new Texture2D(2, 2) { name = n });
        return s;
    }

    static Camera Ortho(string name, float size)
    {
        Camera cam = Obj(name, typeof(Camera)).GetComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = size;
        return cam;
    }

    /// <summary>
    /// Every Run also asserts that no component logged an exception during that stretch, so a
    /// thrown Update fails the calling test at that point.
    /// </summary>
    static void Run(float seconds, float step = 0.02f) { UnityHost.RunSeconds(seconds, step); Assert.Empty(UnityHost.LoggedExceptions); }

    /// <summary>
    /// Allows ±0.01 so that stepping in 0.02 s frames can't fail an exact float comparison.
    /// </summary>
    static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.01f, expected + 0.01f); }

    static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, actual.ToString()); }

    // J19: spinning, scrolling, flipping textures and blinking, as the frames run.
    [Fact]
    public void ObjectEffectsAnimateOverTime()
    {
        UnityHost.Reset();
        GameObject spin = Obj("Fan", typeof(RotateConstantly));
        spin.GetComponent<RotateConstantly>().degreesPerSecond = 90f;
        Renderer water = Shown("Water", typeof(SlideTextureOffset)).renderer;
        TextureSwitcher sorted = Switcher("Sorted", "f3", "f2", "f1", "f0");
        sorted.sortAutomatically = true;
        Switcher("Ping", "f0", "f1", "f2", "f3").pingPong = true;
        TextureSwitcher once = Switcher("Once", "f0", "f1", "f2", "f3");
        once.repeat = false;
        once.bumpMap = true;
        GameObject lamp = Shown("Lamp", typeof(BlinkerScript));
        BlinkerScript blinker = lamp.GetComponent<BlinkerScript>();
        blinker.period = 1f; blinker.numberOfBlinks = 2; blinker.startColor = Color.black; blinker.endColor = Color.white;

        // After 0.5 s at 90 degrees per second the fan has turned 0.5 × 90 = 45 degrees around y.
        Run(0.5f);
        Near(45f, spin.transform.eulerAngles.y);
        Near(0.25f, water.material.GetTextureOffset("_MainTex").y);
        // With sorting on, the frames are used in name order even though they were given as
        // f3..f0.
        Assert.Equal("f2", sorted.renderer.material.mainTexture.name);
        Assert.Equal("f1", LessonScene.Find("Ping").renderer.material.mainTexture.name);
        // With a 1 s period going from black to white, the colour is expected to be white at 0.5
        // s, half way through the first cycle.
        Near(1f, lamp.renderer.material.color.r);
        Run(2f);
        // Running 2.5 s in all takes the non-repeating switcher to its last frame. Because bumpMap
        // is set, that frame goes into _BumpMap and the main texture stays empty.
        Assert.Equal("f3", once.renderer.material.GetTexture("_BumpMap").name);
        Assert.Null(once.renderer.material.mainTexture);
        // After 2.5 s both blinks are done, so the colour has to stay where it stopped.
        Color stopped = lamp.renderer.material.color;
        Run(0.5f);
        Assert.Equal(stopped, lamp.renderer.material.color);
        // Turning the component off and on again has to start a new blink run, which the next
        // checks look for.
        blinker.enabled = false;
        blinker.enabled = true;
        Run(0.5f);
        Near(1f, lamp.renderer.material.color.r);
        Run(1f, 0.01f); // several FixedUpdates fall in a cycle's last 0.03 s, yet one blink is counted
        Near(1f, lamp.renderer.material.color.r);
        // This is 4.5 s of running in all (0.5 + 2 + 0.5 + 0.5 + 1), and the expected offset is
        // again 0.25, just as it was at 0.5 s.
        Near(0.25f, water.material.GetTextureOffset("_MainTex").y);
    }

    // J19: following the parent's renderer, facing the camera, and region materials.
    [Fact]
    public void ObjectEffectsFollowTheScene()
    {
        UnityHost.Reset();
        GameObject cam = Obj("Main Camera", typeof(Camera));
        // The tag is what marks this object as the main camera for AlwaysFaceCamera.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(5f, 5f, 0f);
        GameObject parent = Shown("Body");
        GameObject child = LessonScene.Node(parent, "Shadow", typeof(MeshRenderer), typeof(RendererLookAtParent));
        GameObject sign = Obj("Sign", typeof(AlwaysFaceCamera));
        GameObject upright = Obj("Upright", typeof(AlwaysFaceCamera));
        upright.GetComponent<AlwaysFaceCamera>().lockY = true;
        BoxCollider zone = Obj("Zone", typeof(BoxCollider)).GetComponent<BoxCollider>();
        zone.size = new Vector3(2f, 2f, 2f);
        Material red = Mat("Red");
        GameObject ball = Shown("Ball", typeof(PathTracer), typeof(ChangeMaterialWhenInsideBounds));
        ball.GetComponent<PathTracer>().traceMaterial = Mat("Trace");
        ChangeMaterialWhenInsideBounds change = ball.GetComponent<ChangeMaterialWhenInsideBounds>();
        // The zone is a 2×2×2 box at the origin, so it covers −1..1 on each axis. x = 4 lies
        // outside it and x = 0.5 lies inside.
        change.regions = new[] { new Region { bounds = new[] { zone }, mat = red } };
        // With this flag set, the line drawn by PathTracer has to take the region's material as
        // well, which is checked further down.
        change.changePathTracerColor = true;
        ball.transform.position = new Vector3(4f, 0f, 0f);

        // The parent is hidden before the first frame so the child can copy that state in its
        // first update.
        parent.renderer.enabled = false;
        Run(0.1f);
        Assert.False(child.renderer.enabled);
        // Sign stands at the origin while the camera is at (5, 5, 0), so facing it means forward =
        // (1, 1, 0) normalised.
        Near(new Vector3(1f, 1f, 0f).normalized, sign.transform.forward);
        // With lockY the upright sign turns only around y: its forward is flattened to +x and its
        // up stays world up.
        Near(Vector3.right, upright.transform.forward);
        Near(Vector3.up, upright.transform.up);
        // Outside every region the ball keeps the material Shown gave it.
        Assert.Equal("Ball", ball.renderer.sharedMaterial.name);
        ball.transform.position = new Vector3(0.5f, 0f, 0f);
        Run(0.1f);
        Assert.Same(red, ball.renderer.sharedMaterial);
        Assert.Same(red, ball.GetComponentInChildren<AnnotationLineRenderer>().material);
        parent.renderer.enabled = true;
        Run(0.1f);
        Assert.True(child.renderer.enabled);
    }

    // J20: the ratio keepers, the anchor shut-off and the viewport camera.
    [Fact]
    public void LayoutHelpersFitTheScreen()
    {
        UnityHost.Reset();
        // 800×600 is the screen size that every expected layout number below is worked out for.
        UnityHost.SetScreenSize(800, 600);
        GameObject menu = Obj("Menu");
        // The menu stays inactive while Init runs on the panel, so the ratio has to be set up
        // before the panel is ever enabled.
        menu.SetActive(false);
        GameObject panel = LessonScene.Node(menu, "Panel", typeof(UIStretch), typeof(KeepAspectRatio));
        panel.GetComponent<UIStretch>().relativeSize = new Vector2(0.2f, 0.1f);
        panel.GetComponent<KeepAspectRatio>().Init();
        menu.SetActive(true);
        Vector2 size = panel.GetComponent<UIStretch>().relativeSize;
        // The panel has to keep the on-screen aspect it would have at 1280×752: 0.2·1280 /
        // (0.1·752) ≈ 3.40 in pixels, here measured as x·800 / (y·600).
        Near(0.2f * 1280f / (0.1f * 752f), size.x * 800f / (size.y * 600f));
        GameObject bar = Obj("Bar", typeof(UIAnchor), typeof(KeepRatioOffset), typeof(ShutOffAnchorAfterStart));
        UIAnchor anchor = bar.GetComponent<UIAnchor>();
        anchor.relativeOffset = new Vector2(0.3f, 0.1f);
        Camera view = Ortho("View", 5f);
        UIViewport viewport = view.gameObject.AddComponent<UIViewport>();
        // Source is an orthographic camera at the origin with half-height 3, so at 800×600 its
        // half-width is 3·800/600 = 4.
        viewport.sourceCamera = Ortho("Source", 3f);
        viewport.topLeft = Obj("TL").transform;
        viewport.topLeft.position = new Vector3(-3f, 2f, 5f);
        viewport.bottomRight = Obj("BR").transform;
        viewport.bottomRight.position = new Vector3(-1f, -1f, 5f);
        viewport.fullSize = 4f;

        Run(0.04f);
        Near(0.3f, anchor.relativeOffset.x);
        // x stays as it was, while y is scaled for the screen shape: 0.1·(752/1280)·(800/600) ≈
        // 0.0783.
        Near(0.1f * 752f / 1280f, anchor.relativeOffset.y * 600f / 800f);
        // After the first 0.04 s the anchor is still on.
        Assert.True(anchor.enabled);
        Rect r = view.rect;
        // The corners map into Source's view: x = (−3+4)/8 = 0.125, width = 2/8 = 0.25, y =
        // (−1+3)/6 = 1/3, height = 3/6 = 0.5. Then orthographicSize = fullSize 4 × height 0.5 = 2.
        Near(0.125f, r.x); Near(1f / 3f, r.y); Near(0.25f, r.width); Near(0.5f, r.height);
        Near(2f, view.orthographicSize);
        Run(0.02f);
        // One more frame turns off both the anchor and the component that shut it off.
        Assert.False(anchor.enabled);
        Assert.False(bar.GetComponent<ShutOffAnchorAfterStart>().enabled);
    }

    // J20: a drag or a click slides the panel between shown and hidden.
    [Fact]
    public void DraggablePanelSlidesOnDragAndClick()
    {
        UnityHost.Reset();
        GameObject panel = Obj("Panel", typeof(UISprite), typeof(UIAnchor), typeof(DraggableGUIPanel));
        UIAnchor anchor = panel.GetComponent<UIAnchor>();
        DraggableGUIPanel drag = panel.GetComponent<DraggableGUIPanel>();
        drag.primaryPosition = new Vector2(0.1f, 0f);
        drag.hiddenPosition = new Vector2(-0.25f, 0f);
        Run(0.06f);
        // Before any input, the panel rests at its primary offset.
        Assert.Equal(drag.primaryPosition, anchor.relativeOffset);
        // The panel is expected to add a BoxCollider to itself, since the test never adds one.
        Assert.NotNull(panel.GetComponent<BoxCollider>());
        panel.SendMessage("OnDrag", new Vector2(-4f, 1f));
        Run(0.2f);
        // A leftward drag moves the panel only part of the way toward hidden, and x is checked in
        // the middle of the slide.
        Near(-0.02f, anchor.relativeOffset.x);
        panel.SendMessage("OnClick");
        Run(0.4f);
        // A click from that middle position finishes the move to hidden.
        Assert.Equal(drag.hiddenPosition, anchor.relativeOffset);
        // Each click flips the panel to the other end, so the loop expects primary first, then
        // hidden.
        foreach (Vector2 end in new[] { drag.primaryPosition, drag.hiddenPosition })
        {
            panel.SendMessage("OnClick");
            Run(0.6f);
            Assert.Equal(end, anchor.relativeOffset);
        }
        // A rightward drag brings it back to primary.
        panel.SendMessage("OnDrag", new Vector2(3f, 0f));
        Run(0.6f);
        Assert.Equal(drag.primaryPosition, anchor.relativeOffset);
    }

    // J20: list buttons fade and lose their colliders as the list scrolls past the bands.
    [Fact]
    public void ButtonsFadeAsTheListScrolls()
    {
        UnityHost.Reset();
        // An orthographic camera with half-height 1, looking from z = −5, frames y from −1 to 1.
        Ortho("Camera", 1f).transform.position = new Vector3(0f, 0f, -5f);
        GameObject row = Obj("Row", typeof(UISprite), typeof(BoxCollider), typeof(FadeButtonOnScroll));
        FadeButtonOnScroll fade = row.GetComponent<FadeButtonOnScroll>();
        fade.positionReference = row;
        fade.fadingObjects = new UIWidget[] { row.GetComponent<UISprite>() };
        // Rows well above or below the view are fully faded, rows in the view are opaque, and the
        // ones in between are half faded. The collider is only on while alpha is above zero.
        float[] ys = { 4f, 1.5f, -0.5f, -2f, -4f };
        float[] alphas = { 0f, 0.5f, 1f, 0.5f, 0f };
        for (int i = 0; i < ys.Length; i++)
        {
            row.transform.position = new Vector3(0f, ys[i], 0f);
            Run(0.02f);
            Near(alphas[i], row.GetComponent<UISprite>().alpha);
            Assert.Equal(alphas[i] > 0f, row.GetComponent<BoxCollider>().enabled);
        }
    }

    // J20: the lesson list scrolls by its content past the view (plus the margin), wherever it sits.
    [Fact]
    public void LessonListScrollsByItsContent()
    {
        UnityHost.Reset();
        GameObject list = Obj("Lessons", typeof(UIAnchor), typeof(LessonMenuSlider));
        list.transform.localPosition = new Vector3(0f, -400f, 0f);
        // The background is 300 high and the single lesson row is 40 high. These sizes limit how
        // far the list may move.
        LessonScene.Node(list, "HierarchyMenuBackground").transform.localScale = new Vector3(200f, 300f, 1f);
        LessonScene.Node(list, "lesson000").transform.localScale = new Vector3(200f, 40f, 1f);
        Run(0.02f);
        // The forty drags of 1 each would move the list by 40 in total, yet it is expected to end
        // at −388, only 12 above its start at −400.
        for (int i = 0; i < 40; i++) list.GetComponent<LessonMenuSlider>().Drag(new Vector2(0f, 1f));
        Near(-388f, list.transform.localPosition.y);
    }

    // J20: the language sprite, the clock label and the data bar.
    [Fact]
    public void SpriteClockAndDataBarShowTheirData()
    {
        UnityHost.Reset();
        GameObject flag = Obj("Flag", typeof(UISprite));
        flag.SetActive(false);
        // The component is added while the object is inactive, and its fields are set before the
        // object is enabled.
        ChangeSpriteImageBasedLanguage lang = flag.AddComponent<ChangeSpriteImageBasedLanguage>();
        lang.sprite = flag.GetComponent<UISprite>(); lang.englishName = "PlayEN"; lang.portuguesName = "PlayPT";
        flag.SetActive(true);
        // After enabling, the Portuguese sprite name is in use.
        Assert.Equal("PlayPT", flag.GetComponent<UISprite>().spriteName);
        GameObject clock = Obj("Clock", typeof(UILabel), typeof(ClockDisplay));
        GameObject bar = Obj("Bar", typeof(DataBar));
        LessonScene.Node(bar, "Cube", typeof(MeshRenderer));
        GameObject board = LessonScene.Node(bar, "BoardHolster");
        LessonScene.Node(board, "Label", typeof(UILabel)).SetActive(false);

        bar.SendMessage("SetHeight", 2f);
        bar.SendMessage("SetText", "1500 anos");
        Run(1.5f);
        string[] lines = clock.GetComponent<UILabel>().text.Split('\n');
        // The first line is 12-hour time with AM or PM, and the second is today's date behind a
        // white colour tag.
        Assert.Matches(@"^(0[1-9]|1[0-2]):[0-5]\d (AM|PM)$", lines[0]);
        Assert.Equal("[ffffff]" + DateTime.Now.ToString("dd/MM/yy"), lines[1]);
        // After 1.5 s the bar is part way toward its target height of 2, expected at 2·1.48/3 ≈
        // 0.987.
        Near(2f * 1.48f / 3f, bar.transform.localScale.z);
        // The label is found even while inactive, because GetComponentsInChildren is called with
        // true.
        Assert.Equal("1500 anos", board.GetComponentsInChildren<UILabel>(true)[0].text);
        Near(4.5f, board.transform.localScale.x);
        Run(2f);
        // After 3.5 s in all the bar has reached the exact target height.
        Assert.Equal(2f, bar.transform.localScale.z);
        Assert.True(bar.GetComponent<DataBar>().IsActive());
        bar.SendMessage("SetHeight", 0.01f);
        bar.SendMessage("ShowOnlyText");
        Run(0.1f);
        // With ShowOnlyText, the bar's cube stops drawing.
        Assert.False(bar.GetComponentInChildren<MeshRenderer>().enabled);
        Run(3f);
        // The height asked for was 0.01, yet the bar settles at 0.05.
        Assert.Equal(0.05f, bar.transform.localScale.z);
        bar.SendMessage("SetHeight", -1f);
        // A negative height switches the bar off right away, with no frame run in between.
        Assert.False(bar.GetComponent<DataBar>().IsActive());
    }

    // J21: the lesson manager exports the four history topics as HTML pages.
    [Fact]
    public void HistoryTopicsExportToHtml()
    {
        // A fresh folder under the system temp path, named with a GUID, is used, so the file count
        // only sees this run's output.
        string dir = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));
        UnityHost.DataPath = dir;
        LessonScene.Build<VetorialUniqueManager>();
        // DataPath is cleared right after the build so the export folder does not leak into later
        // tests.
        UnityHost.DataPath = null;
        Assert.Equal(4, Directory.GetFiles(dir).Length);
        foreach (string name in new[] { "IdadeModerna", "IdadeAntiga", "IdadeContemporanea", "IdadeMedia" })
        {
            Topic topic = TopicManipulator.LoadTopic("Historia/" + name);
            Lesson first = topic.data.lessons[0];
            string html = File.ReadAllText(Path.Combine(dir, topic.data.title + ".html"));
            Assert.StartsWith("<html><head>", html);
            // The first lesson's heading chain is expected in order: topic title at size 5, lesson
            // at 4, part at 3, step title at 2.
            Assert.Contains("<font size=5>" + topic.data.title + "</font><br><font size=4>" + first.title + "</font><br><font size=3>"
                + first.parts[0].title + "</font><br><font size=2>" + first.parts[0].steps[0].title + "</font><br>", html);
            foreach (Lesson l in topic.data.lessons)
                foreach (Part p in l.parts)
                    foreach (Step st in p.steps)
                        Assert.Contains("<font size=1>" + Regex.Replace(st.text, @"\[[0-9a-fA-F]{6}\]", "") + "</font><br>", html);
            // No colour tag and no line break may remain anywhere in the page.
            Assert.DoesNotMatch(@"\[[0-9a-fA-F]{6}\]|\n", html);
        }
    }
}
