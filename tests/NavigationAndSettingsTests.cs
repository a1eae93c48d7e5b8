/*
 * Drives the lesson scene with simulated mouse, touch, axis and NGUI messages, then checks where
 * the camera, menus, help text and saved files end up. Scene() builds the standard lesson plus
 * extra widgets and lets it settle for a second. Most tests then feed input through UnityHost,
 * advance frames with Run or RunSeconds, and assert on the camera, ModeManager, SelectManager or
 * objects found by name. Drag, Hold and Stick package the common input sequences. BuildTutorial is
 * handed to UnityHost.LevelBuilder, so loading the tutorial level creates its objects. The
 * orbit-camera test and the marker-less tutorial test start from UnityHost.Reset and build bare
 * objects instead.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class NavigationAndSettingsTests
{
    // The standard scene plus what these jobs use that it lacks: ZoomController, zoom buttons, the laser holder,
    // the config menu's other buttons, and the config controls' functionName.
    static LessonScene Scene()
    {
        // Build runs this callback while building the scene. After the default objects exist, the
        // main camera and the 2D UI root are found among the children of the argument's parent.
        LessonScene s = LessonScene.Build(so =>
        {
            LessonScene.AddDefaultObjects(so);
            so.transform.parent.Find("Main Camera").gameObject.AddComponent<ZoomController>();
            GameObject ui = so.transform.parent.Find("UI Root (2D)").gameObject, config = ui.transform.Find("ConfigMenu").gameObject;
            Node(ui, "ZoomUpBtn", typeof(ButtonCallCameraZoom)).transform.localPosition = new Vector3(450f, 100f, 0f);
            Node(ui, "ZoomDownBtn", typeof(ButtonCallCameraZoom)).transform.localPosition = new Vector3(450f, -100f, 0f);
            Node(ui, "LaserPointerHolder", typeof(LaserPointer)).transform.localPosition = new Vector3(450f, -300f, 0f);
            // The five extra config-menu buttons are clickable nodes routed to
            // ButtonCallModeManager, so clicks such as ConfigMenuCloseAppBtn reach the mode
            // manager.
            foreach (string b in new[] { "ConfigMenuBackground", "ConfigMenuCloseAppBtn", "ConfigMenuAboutAppBtn", "ConfigMenuInterfaceDescriptionBtn", "ConfigMenuCommandsTutorialBtn" })
                Node(config, b, typeof(ButtonCallModeManager));
            // Inactive controls are included (true) because the config menu may be hidden at build
            // time. Every checkbox and slider then reports its changes through ConfigMenuChanged,
            // which ConfigControlsChangeTheSettings relies on.
            foreach (UICheckbox c in config.GetComponentsInChildren<UICheckbox>(true)) c.functionName = "ConfigMenuChanged";
            foreach (UISlider c in config.GetComponentsInChildren<UISlider>(true)) c.functionName = "ConfigMenuChanged";
        });
        // One second of frames lets start-up finish before any test measures the camera.
        s.RunSeconds(1f);
        return s;
    }

    /// <summary>
    /// Each helper node gets a UISprite and a BoxCollider ahead of the extra components, so it can
    /// be hit and clicked like the scene's own buttons.
    /// </summary>
    static GameObject Node(GameObject parent, string name, params Type[] more) { return LessonScene.Node(parent, name, new[] { typeof(UISprite), typeof(BoxCollider) }.Concat(more).ToArray()); }
    static GameObject Find(string name) { return LessonScene.Find(name); }
    /// <summary>
    /// Target is the hover controller's current orbit centre. Dist is the camera's distance to it,
    /// which the zoom assertions compare.
    /// </summary>
    static Vector3 Target(LessonScene s) { return s.CameraHover.GetTarget().transform.position; }
    static float Dist(LessonScene s) { return Vector3.Distance(s.MainCamera.transform.position, Target(s)); }
    /// <summary>
    /// Compares whole vectors within a length of 0.001 and prints both on failure, since glide and
    /// pan results are not exact.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " vs " + actual); }

    // Holds a mouse button at from and moves the pointer by step each frame.
    static void Drag(LessonScene s, int button, Vector3 from, Vector3 step, int frames)
    {
        // The press lands at from for one frame before any motion. After the loop the pointer has
        // moved step times frames: ten steps of (10, 0, 0) give 100 px.
        UnityHost.SetMousePosition(from);
        UnityHost.SetMouseButton(button, true);
        s.Run(1);
        for (int i = 1; i <= frames; i++) { UnityHost.SetMousePosition(from + step * i); s.Run(1); }
        // Releasing and running one more frame ends the drag before the next input.
        UnityHost.SetMouseButton(button, false);
        s.Run(1);
    }

    static void Hold(LessonScene s, string button, float seconds)
    {
        // Sends NGUI's press and release messages straight to the button, so it is held for the
        // given seconds without any pointer hit test.
        Find(button).SendMessage("OnPress", true);
        s.RunSeconds(seconds);
        Find(button).SendMessage("OnPress", false);
        s.Run(1);
    }

    // Holds the navigation stick with the pointer at offset (pixels) from its centre; returns the camera's move.
    static Vector3 Stick(LessonScene s, Vector3 offset)
    {
        GameObject ball = Find("NavegationBallBackController");
        // The pointer sits at the stick's screen centre plus offset before the press, so the press
        // reads that offset as the stick's deflection.
        UnityHost.SetMousePosition(s.GuiCamera.WorldToScreenPoint(ball.transform.position) + offset);
        Vector3 before = s.MainCamera.transform.position;
        Hold(s, ball.name, 0.2f);
        // Checks that the knob has snapped back to its centre after release.
        Assert.Equal(Vector3.zero, Find("Knob").transform.localPosition);
        return s.MainCamera.transform.position - before;
    }

    [Fact] // J13: a left drag orbits, a right drag pans, the "Vertical" axis and a pinch zoom within the limits
    public void MouseAndTouchMoveTheCamera()
    {
        LessonScene s = Scene();
        Vector3 start = s.MainCamera.transform.position, at = new Vector3(600f, 450f, 0f);
        // Ten 10 px steps drag 100 px right with the left button. The target stays at the origin
        // and the distance at 3, while the camera swings 15 to 25 degrees.
        Drag(s, 0, at, new Vector3(10f, 0f, 0f), 10);
        Assert.Equal(Vector3.zero, Target(s));
        Assert.Equal(3f, Dist(s), 3);
        Assert.InRange(Vector3.Angle(start, s.MainCamera.transform.position), 15f, 25f);
        // The camera-to-target offset is recorded so the right-button drag can be checked to move
        // both together.
        Vector3 offset = s.MainCamera.transform.position - Target(s);
        Drag(s, 1, at, new Vector3(10f, 10f, 0f), 10);
        Assert.True(Target(s).magnitude > 0.1f);
        Near(offset, s.MainCamera.transform.position - Target(s));
        // Three seconds of full Vertical axis zoom in until the distance stops at 1.
        UnityHost.SetAxis("Vertical", 1f);
        s.RunSeconds(3f);
        UnityHost.SetAxis("Vertical", 0f);
        Assert.Equal(1f, Dist(s), 3);
        // Annotation mode is set first, to check that a pinch also returns to Default.
        s.ModeManager.SetMode(ModeManager.Mode.Annotation);
        for (int i = 0; i < 60; i++)
        {
            // The two fingers start 600 px apart and each moves 5 px inward per frame, ending at
            // 495 and 505 after 60 frames. Bringing them together ends at distance 6, the same
            // value the zoom-out button reaches in the next test.
            UnityHost.SetTouches(new Touch { position = new Vector2(200f + 5f * i, 400f) }, new Touch { fingerId = 1, position = new Vector2(800f - 5f * i, 400f) });
            s.Run(1);
        }
        // An empty touch list ends the pinch.
        UnityHost.SetTouches();
        s.Run(1);
        Assert.Equal(ModeManager.Mode.Default, s.ModeManager.GetMode());
        Assert.Equal(6f, Dist(s), 3);
    }

    [Fact] // J13: zoom buttons and slider zoom and leave annotation mode; the stick rotates, or pans after RotateBtn
    public void ZoomControlsAndStickMoveTheCamera()
    {
        LessonScene s = Scene();
        // Each zoom control is used in Annotation mode, to check that it switches back to Default.
        s.ModeManager.SetMode(ModeManager.Mode.Annotation);
        // Two seconds of the zoom-in button take the distance from 3 down to 1.
        Hold(s, "ZoomUpBtn", 2f);
        Assert.Equal(1f, Dist(s), 3);
        s.ModeManager.SetMode(ModeManager.Mode.Annotation);
        // A single slider drag of -10 px. The expected distance is 1 + 3.5 x 0.02 x 10 x 0.5 =
        // 1.35.
        Find("ZoomSlider").SendMessage("OnDrag", new Vector2(-10f, 0f));
        Assert.Equal(ModeManager.Mode.Default, s.ModeManager.GetMode());
        Assert.Equal(1f + 3.5f * 0.02f * 10f * 0.5f, Dist(s), 3);
        // Three seconds of zooming out stop at 6.
        Hold(s, "ZoomDownBtn", 3f);
        Assert.Equal(6f, Dist(s), 3);
        // A 100 px upward stick push raises the camera by more than 0.5 while the target stays at
        // the origin, so by default the stick orbits.
        Assert.True(Stick(s, new Vector3(0f, 100f, 0f)).y > 0.5f);
        Assert.Equal(Vector3.zero, Target(s));
        // RotateBtn swaps itself for DragBtn. After that the same stick moves target and camera
        // together and keeps their offset.
        LessonScene.Click("RotateBtn");
        Assert.True(Find("DragBtn").activeSelf && !Find("RotateBtn").activeSelf);
        Vector3 offset = s.MainCamera.transform.position - Target(s);
        Stick(s, new Vector3(100f, 0f, 0f));
        Assert.True(Target(s).magnitude > 0.01f);
        Near(offset, s.MainCamera.transform.position - Target(s));
    }

    [Fact] // J13: a selection glides the camera to the object and sets its angle limits; MoveCameraToSpot glides there
    public void SelectionAndSpotsGlideAndAngleLimitsHold()
    {
        LessonScene s = Scene();
        SelectableObject virus = LessonScene.Find<SelectableObject>("Virus");
        // The ±30 degree X limits are set before selection, so the selection can hand them to the
        // camera.
        virus.minAngleX = -30f;
        virus.maxAngleX = 30f;
        // The double click selects the virus, but the camera is still gliding at the next check.
        // It reaches (2, 0, 1) only after 0.6 s more.
        s.DoubleClick(s.ScreenPointOf(virus.gameObject));
        Assert.Same(virus, s.SelectManager.GetSelected());
        Assert.NotEqual(new Vector3(2f, 0f, 1f), s.MainCamera.transform.position);
        s.RunSeconds(0.6f);
        Assert.Equal(new Vector3(2f, 0f, 1f), s.MainCamera.transform.position);
        // An 800 px leftward drag (40 steps of 20 px) pushes the orbit against the limit. The
        // angle from straight ahead stays between 25 and 35 degrees.
        Drag(s, 0, new Vector3(600f, 450f, 0f), new Vector3(-20f, 0f, 0f), 40);
        Assert.InRange(Vector3.Angle(Vector3.forward, s.MainCamera.transform.position - virus.transform.position), 25f, 35f);
        // An 800 px upward drag, after which the view's tilt below or above horizontal must lie
        // between 55 and 61 degrees.
        Drag(s, 0, new Vector3(600f, 450f, 0f), new Vector3(0f, 20f, 0f), 40);
        Vector3 forward = s.MainCamera.transform.forward;
        Assert.InRange(Vector3.Angle(forward, Vector3.ProjectOnPlane(forward, Vector3.up)), 55f, 61f);
        // After five frames the glide to PontoDeVista is under way but unfinished. Half a second
        // more lands it at (0, 2, 4).
        s.CameraHover.MoveCameraToSpot(Find("PontoDeVista"));
        s.Run(5);
        Assert.NotEqual(new Vector3(0f, 2f, 4f), s.MainCamera.transform.position);
        s.RunSeconds(0.5f);
        Assert.Equal(new Vector3(0f, 2f, 4f), s.MainCamera.transform.position);
        // The distance d captured before LookAt reappears as the z of the end position, so LookAt
        // keeps the orbit distance.
        float d = s.CameraHover.distance;
        s.CameraHover.LookAt(virus.transform);
        s.RunSeconds(0.6f);
        Near(new Vector3(2f, 0f, d), s.MainCamera.transform.position);
    }

    [Fact] // J14: CameraOrbit follows its target, comes closer past a wall, zooms and orbits within its limits
    public void OrbitCameraFollowsZoomsAndOrbits()
    {
        UnityHost.Reset();
        // No lesson here: only a ball, a camera 5 units behind it and a wall between them.
        GameObject ball = new GameObject("Ball"), cam = new GameObject("OrbitCamera", typeof(Camera), typeof(CameraOrbit));
        cam.transform.position = new Vector3(0f, 0f, -5f);
        CameraOrbit orbit = cam.GetComponent<CameraOrbit>();
        orbit.objectToFollow = ball.transform;
        GameObject wall = new GameObject("Wall", typeof(BoxCollider));
        wall.transform.position = new Vector3(0f, 0f, -2f);
        // The wall's box spans z from -2.1 to -1.9. The line from the ball at the origin toward
        // the camera at z = -5 meets it first at -1.9, where the camera is expected after five
        // frames.
        wall.GetComponent<BoxCollider>().size = new Vector3(4f, 4f, 0.2f);
        UnityHost.RunFrames(5);
        Near(new Vector3(0f, 0f, -1.9f), cam.transform.position);
        // The wall is removed before the zoom checks, which expect the camera at the full zoomed
        // distance.
        UnityEngine.Object.DestroyImmediate(wall);
        // Sets an axis for exactly one frame and then zeroes it, so each input is applied once.
        Action<string, float> axis = (name, value) => { UnityHost.SetAxis(name, value); UnityHost.Frame(); UnityHost.SetAxis(name, 0f); };
        // One frame of scroll -1 puts the camera 15 units from the ball. One frame of Mouse X 1
        // then gives yaw 36, and Mouse Y 50 gives pitch 340, that is -20 degrees.
        axis("Mouse ScrollWheel", -1f);
        Assert.Equal(15f, cam.transform.position.magnitude, 3);
        axis("Mouse X", 1f);
        Assert.Equal(36f, cam.transform.eulerAngles.y, 3);
        axis("Mouse Y", 50f);
        Assert.Equal(340f, cam.transform.eulerAngles.x, 3);
        // Moving the ball checks that one frame carries the camera along with an unchanged offset.
        Vector3 offset = cam.transform.position - ball.transform.position;
        ball.transform.position = new Vector3(3f, 1f, 0f);
        UnityHost.Frame();
        Near(offset, cam.transform.position - ball.transform.position);
        Assert.Empty(UnityHost.LoggedExceptions);
    }

    [Fact] // J15: each mode opens its panel and closes the last one, the same button again returns to Default
    public void ModesOpenTheirPanelsInTurn()
    {
        LessonScene s = Scene();
        // Reads a widget's current sprite name, used to check button up and down art and the
        // config window's art.
        Func<string, string> sprite = name => Find(name).GetComponent<UISprite>().spriteName;
        LessonScene.Click("HighlightBtn");
        Assert.True(Find("HighlightMenu").activeSelf);
        Assert.Equal("HighlightBtnDown", sprite("HighlightBtn"));
        // Opening Capture closes the Highlight panel and restores its button sprite. A second
        // Capture click toggles back to Default.
        LessonScene.Click("CaptureBtn");
        Assert.Equal(ModeManager.Mode.Capture, s.ModeManager.GetMode());
        Assert.True(Find("CaptureMenu").activeSelf && !Find("HighlightMenu").activeSelf);
        Assert.Equal("HighlightBtnUp", sprite("HighlightBtn"));
        LessonScene.Click("CaptureBtn");
        Assert.Equal(ModeManager.Mode.Default, s.ModeManager.GetMode());
        Assert.False(Find("CaptureMenu").activeSelf);
        LessonScene.Click("ConfigBtn");
        // The config menu is checked one frame after the click.
        s.Run(1);
        Assert.True(Find("ConfigMenu").activeSelf);
        Assert.Equal("ConfigWindowPT", sprite("ConfigWindowBackground"));
        LessonScene.Click("ConfigMenuClose");
        Assert.False(Find("ConfigMenu").activeSelf);
        Assert.Equal(ModeManager.Mode.Default, s.ModeManager.GetMode());
        // The close-app button requests quitting from the host, which the test reads back.
        LessonScene.Click("ConfigMenuCloseAppBtn");
        Assert.True(UnityHost.QuitRequested);
    }

    [Fact] // J15: the config controls invert the stick's Y, draw the crosshair, scale camera moves and set the help message time
    public void ConfigControlsChangeTheSettings()
    {
        LessonScene s = Scene();
        // Config is opened and run for five frames before its controls are clicked.
        LessonScene.Click("ConfigBtn");
        s.Run(5);
        // Ticking the box builds a Crosshair under the orbit target with three line renderers. The
        // checks sample endpoints of the second and third lines at 0.6.
        LessonScene.Click("ReferenceCrosshairCheckBox");
        GameObject crosshair = Find("Crosshair");
        Assert.Same(s.CameraHover.GetTarget().transform, crosshair.transform.parent);
        LineRenderer[] lines = crosshair.GetComponentsInChildren<LineRenderer>();
        Assert.Equal(3, lines.Length);
        Assert.Equal(new Vector3(0f, 0.6f, 0f), lines[1].GetPosition(0));
        Assert.Equal(new Vector3(-0.6f, 0f, 0f), lines[2].GetPosition(1));
        // Unticking removes the crosshair, checked a frame later.
        LessonScene.Click("ReferenceCrosshairCheckBox");
        s.Run(1);
        Assert.Null(Find("Crosshair"));
        LessonScene.Click("InvertYCheckBox");
        // With Y inverted, the same 100 px upward stick push now lowers the camera by more than
        // 0.5.
        Assert.True(Stick(s, new Vector3(0f, 100f, 0f)).y < -0.5f);
        // With sensitivity at 1, half a second of zooming out adds 3.5 x 0.5 x 0.5 x 1.75 =
        // 1.53125 to the distance.
        Find("CameraSensitivitySlider").GetComponent<UISlider>().sliderValue = 1f;
        float d = Dist(s);
        Hold(s, "ZoomDownBtn", 0.5f);
        Assert.Equal(d + 3.5f * 0.5f * 0.5f * 1.75f, Dist(s), 3);
        // ShowMessage: shown for message time x scale, the box sized to the label's lines.
        Find("SupportMessageTimeSlider").GetComponent<UISlider>().sliderValue = 0.2f;
        // Twenty repeated words wrap to several lines, giving a box height of 0.13. With the
        // slider at 0.2 and a 2 s request, the box is still up at 1.9 s and gone by 2.1 s.
        s.ModeManager.ShowMessage(string.Join(" ", Enumerable.Repeat("palavra", 20)), 2f);
        Assert.Equal(0.13f, Find("HelpMessageBox").GetComponent<UIStretch>().relativeSize.y);
        s.RunSeconds(1.9f);
        Assert.True(Find("HelpMessageBox").activeSelf);
        s.RunSeconds(0.2f);
        Assert.False(Find("HelpMessageBox").activeSelf);
    }

    [Fact] // J16: the screenshot button writes a PNG of the screen's size after the frame and tells where
    public void ScreenshotIsSavedAsPng()
    {
        LessonScene s = Scene();
        // Capture mode is entered and a frame run before the shutter button is clicked.
        LessonScene.Click("CaptureBtn");
        s.Run(1);
        LessonScene.Click("CaptureScreenShotBtn");
        // The click returns to Default at once, but no PNG exists until the next frame has run.
        Assert.Equal(ModeManager.Mode.Default, s.ModeManager.GetMode());
        Assert.Empty(Directory.GetFiles(UnityHost.PersistentDataPath, "*.png"));
        s.Run(1);
        string file = Directory.GetFiles(UnityHost.PersistentDataPath, "*.png").Single();
        // The expected name is Screenshot, then three dot-separated two-digit groups, " -- ", and
        // three semicolon-separated groups.
        Assert.Matches(@"^Screenshot\d\d\.\d\d\.\d\d -- \d\d;\d\d;\d\d\.png$", Path.GetFileName(file));
        byte[] png = File.ReadAllBytes(file);
        // Compares the file's first four bytes followed by bytes 16 to 23 with the twelve expected
        // bytes.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 4, 0, 0, 0, 3, 0 }, png.Take(4).Concat(png.Skip(16).Take(8)));
        // The help message then names the save folder.
        Assert.Equal("Imagem da tela salva em " + UnityHost.PersistentDataPath, Find("HelpMessage").GetComponent<UILabel>().text);
    }

    // The tutorial scene: its loading menu, a panel with the page buttons and the plane, the manager and its image sets.
    static void BuildTutorial()
    {
        LessonScene.Node(LessonScene.Node(null, "LoadingMenu"), "LoadingSprite", typeof(UISprite));
        GameObject panel = LessonScene.Node(null, "Panel");
        LessonScene.Node(panel, "LoadingLabel", typeof(UILabel));
        // Next and Prev sit inside NextImageBtn and PrevImageBtn. The tests read those parents to
        // see whether a direction is available.
        foreach (string b in new[] { "Next", "Prev" }) Node(LessonScene.Node(panel, b + "ImageBtn"), b + "Btn", typeof(ButtonCallTutorialManager));
        Node(panel, "MainMenuBtn", typeof(ButtonCallTutorialManager));
        TutorialManager tm = LessonScene.Node(null, "TutorialManager", typeof(TutorialManager)).GetComponent<TutorialManager>();
        tm.tutorialPlane = LessonScene.Node(panel, "TutorialPlane", typeof(UITexture)).GetComponent<UITexture>();
        // Each set gets n 4x4 textures named set plus index, so Page reports, for example,
        // Comandos1 for the second commands image.
        Func<string, int, Texture[]> images = (set, n) => Enumerable.Range(0, n).Select(i => (Texture)new Texture2D(4, 4) { name = set + i }).ToArray();
        tm.interfaceTutorial = images("Interface", 2); tm.interfaceTutorial_en = images("Interface_en", 2);
        tm.commandsTutorial = images("Comandos", 3); tm.commandsTutorial_en = images("Commands_en", 3);
        tm.aboutAppTutorial = images("Sobre", 1); tm.aboutAppTutorial_en = images("About_en", 1);
    }

    /// <summary>
    /// Name of the texture currently on the tutorial plane.
    /// </summary>
    static string Page() { return Find("TutorialPlane").GetComponent<UITexture>().mainTexture.name; }

    [Fact] // J17: a config button opens its tutorial in the current language, pages through it and goes back
    public void TutorialPagesThroughItsImagesAndReturns()
    {
        LessonScene s = Scene();
        // Whenever the host loads a level named Tutorial, the tutorial objects are built.
        UnityHost.LevelBuilder = (index, name) => { if (name == "Tutorial") BuildTutorial(); };
        LessonScene.Click("ConfigBtn");
        s.Run(1);
        LessonScene.Click("ConfigMenuCommandsTutorialBtn");
        // The loading message appears on the click, before the load runs a frame later.
        Assert.Equal("Carregando a cena, por favor aguarde...", Find("HelpMessage").GetComponent<UILabel>().text);
        s.Run(1);
        Assert.Equal("Tutorial", UnityHost.LoadedLevelName);
        // Names of the objects carried across the load, which the tutorial reads as markers of the
        // calling lesson and the chosen tutorial.
        Assert.Equal(new[] { "SceneName", "Celula", "Tutorial", "Commands" }, UnityHost.LastLoadSurvivors.Select(g => g.name));
        s.Run(1);
        // A further frame runs the tutorial's start: the loading sprite is set, the first commands
        // page shown, and Prev hidden on page 0.
        Assert.Equal("LoadingImage", Find("LoadingSprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("Comandos0", Page());
        Assert.False(Find("PrevImageBtn").activeSelf);
        LessonScene.Click("NextBtn");
        Assert.Equal("Comandos1", Page());
        Assert.True(Find("PrevImageBtn").activeSelf);
        // On the last of the three pages Next is hidden, and going back shows it again.
        LessonScene.Click("NextBtn");
        Assert.Equal("Comandos2", Page());
        Assert.False(Find("NextImageBtn").activeSelf);
        LessonScene.Click("PrevBtn");
        Assert.Equal("Comandos1", Page());
        Assert.True(Find("NextImageBtn").activeSelf);
        LessonScene.Click("MainMenuBtn");
        // MainMenuBtn returns to Celula, one of the survivors seen earlier, and this time carries
        // nothing over.
        s.Run(1);
        Assert.Equal("Celula", UnityHost.LoadedLevelName);
        Assert.Empty(UnityHost.LastLoadSurvivors);
    }

    [Fact] // J17: without the "Tutorial" marker the tutorial goes to Main; without "SceneName" MainMenuBtn does too
    public void TutorialWithoutMarkersGoesToMain()
    {
        UnityHost.Reset();
        // With no markers at all, two frames are enough for the tutorial to load Main.
        BuildTutorial();
        UnityHost.RunFrames(2);
        Assert.Equal("Main", UnityHost.LoadedLevelName);
        UnityHost.Reset();
        // A Tutorial marker with an AboutApp child opens the one-page about set, so Next is
        // hidden. Without a SceneName marker, MainMenuBtn also loads Main.
        LessonScene.Node(LessonScene.Node(null, "Tutorial"), "AboutApp");
        BuildTutorial();
        UnityHost.Frame();
        Assert.Equal("Sobre0", Page());
        Assert.False(Find("NextImageBtn").activeSelf);
        LessonScene.Click("MainMenuBtn");
        UnityHost.Frame();
        Assert.Equal("Main", UnityHost.LoadedLevelName);
        // Neither path may log an exception.
        Assert.Empty(UnityHost.LoggedExceptions);
    }

    [Fact] // J18: the laser ring follows the pointer while pressed, snaps back near its holder, resets on the holder's click
    public void LaserRingFollowsThePointerAndReturnsToItsHolder()
    {
        LessonScene s = Scene();
        // The NGUI 2D camera sits on the widgets' plane, drawing from behind it.
        s.GuiCamera.transform.localPosition = Vector3.zero;
        s.GuiCamera.nearClipPlane = -2f;
        GameObject ring = Find("LaserRing"), holder = Find("LaserPointerHolder");
        // The rest spot is the holder's position moved 0.01 toward negative z.
        Vector3 camera = s.MainCamera.transform.position, rest = holder.transform.position - new Vector3(0f, 0f, 0.01f);
        // Presses the ring, drags it from its current screen point to the target in ten equal
        // steps, and releases.
        Action<Vector3> drag = to =>
        {
            Vector3 from = s.GuiCamera.WorldToScreenPoint(ring.transform.position);
            ring.SendMessage("OnPress", true);
            Drag(s, 0, from, (to - from) / 10f, 10);
            ring.SendMessage("OnPress", false);
        };
        // A drop far from the holder leaves the ring under the pointer, and the left-button drag
        // does not orbit the main camera.
        drag(new Vector3(300f, 500f, 0f));
        Near(s.GuiCamera.ScreenToWorldPoint(new Vector3(300f, 500f, 0f)), ring.transform.position);
        Assert.Equal(camera, s.MainCamera.transform.position);
        // A drop 30 px right and 20 px up from the holder snaps the ring to its rest spot.
        drag(s.GuiCamera.WorldToScreenPoint(holder.transform.position) + new Vector3(30f, 20f, 0f));
        Near(rest, ring.transform.position);
        drag(new Vector3(300f, 500f, 0f));
        // Clicking the holder also brings a dragged-away ring back to rest.
        holder.SendMessage("OnClick");
        Near(rest, ring.transform.position);
        Assert.Equal(camera, s.MainCamera.transform.position);
    }
}
