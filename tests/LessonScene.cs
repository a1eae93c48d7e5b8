/*
 * Builds the full lesson scene for tests, keeps handles to its cameras and managers, and drives it
 * frame by frame, failing the test when a script has logged an exception. Build resets the host
 * and gives it a fresh data folder. It then creates the main camera, the interface
 * (BuildInterface, which ends with the lesson and objects side menus), the scene objects and the
 * managers under one inactive root, and only then activates that root. Run, RunSeconds and the
 * click helpers advance the host and check its exception log after each step. The static Find,
 * Node and AddSelectable helpers also serve test files that add their own objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the standard lesson scene as a scene file would hold it: every manager by the name the scripts
/// find, the NGUI interface under "UI Root (2D)", the main camera and "SceneObjects". All of it is built under
/// an inactive loading root with its inspector fields set, then activated at once, so every Awake finds the
/// whole scene; the first frame runs Start.
/// </summary>
public sealed class LessonScene
{
    /// <summary>
    /// Layer of every interface object: the main camera culls it, and the GUI camera shows nothing
    /// else.
    /// </summary>
    public const int GuiLayer = 8;
    /// <summary>
    /// Default topic, used as the Portuguese file name and, with "_en" appended, as the English
    /// one.
    /// </summary>
    public const string Topic = "Exemplo/Celula";

    /// <summary>
    /// Handles set by Build; tests read them instead of searching the scene.
    /// </summary>
    public GameObject UiRoot, SceneObjects;
    public Camera MainCamera, GuiCamera;
    public CameraHover CameraHover;
    public SelectManager SelectManager;
    public ModeManager ModeManager;
    public TopicManager TopicManager;
    public AnimationManager AnimationManager;
    public AnnotationManager AnnotationManager;
    public SaveManager SaveManager;
    public SideMenuManager SideMenuManager;
    public KeyboardManager KeyboardManager;
    public UniqueLessonManager Lesson;

    /// <summary>
    /// The default scene with the plain lesson manager and the default objects.
    /// </summary>
    public static LessonScene Build(Action<GameObject> addSceneObjects = null) { return Build<DefaultUniqueImplementation>(addSceneObjects); }

    /// <summary>Builds the scene with TManager on "UniqueLessonManager"; addSceneObjects fills "SceneObjects"
    /// (default: AddDefaultObjects), setupManager sets the manager's inspector fields before Awake.</summary>
    public static LessonScene Build<TManager>(Action<GameObject> addSceneObjects = null, Action<TManager> setupManager = null,
        string topicPT = Topic, string topicEN = Topic + "_en") where TManager : UniqueLessonManager
    {
        // Each build starts from a reset host, so objects and logged exceptions from an earlier
        // test do not carry over.
        UnityHost.Reset();
        // A new GUID-named folder per build, so saved files and player prefs never mix between
        // tests.
        string dir = Path.Combine(Path.GetTempPath(), "lessonscene-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        UnityHost.PersistentDataPath = dir;
        UnityHost.PlayerPrefsFile = Path.Combine(dir, "prefs.txt");
        UnityHost.UserLayers[GuiLayer] = "2D GUI";
        // The level name matches the default topic's last segment.
        UnityHost.LoadedLevelName = "Celula";

        LessonScene s = new LessonScene();
        GameObject loading = new GameObject("SceneLoading");
        // Objects created under an inactive root do not Awake until that root is activated.
        loading.SetActive(false);

        GameObject cam = Node(loading, "Main Camera", typeof(Camera), typeof(CameraHover), typeof(Crosshair));
        cam.tag = "MainCamera";
        s.MainCamera = cam.GetComponent<Camera>();
        // With GuiLayer 8 the mask is every bit except 256, so the 3D camera never draws the
        // interface.
        s.MainCamera.cullingMask = ~(1 << GuiLayer);
        s.CameraHover = cam.GetComponent<CameraHover>();
        // The starting distance of 3 lies inside the 1–6 range given by minDist and maxDist.
        s.CameraHover.minDist = 1f;
        s.CameraHover.maxDist = 6f;
        s.CameraHover.distance = 3f;

        s.BuildInterface(loading);

        // The callback fills SceneObjects before any manager exists; without a callback, the
        // default cell objects are used.
        s.SceneObjects = Node(loading, "SceneObjects");
        (addSceneObjects ?? AddDefaultObjects)(s.SceneObjects);

        s.SelectManager = Node(loading, "SelectManager", typeof(SelectManager)).GetComponent<SelectManager>();
        s.ModeManager = Node(loading, "ModeManager", typeof(ModeManager)).GetComponent<ModeManager>();
        s.TopicManager = Node(loading, "TopicManager", typeof(TopicManager)).GetComponent<TopicManager>();
        // Set while the root is inactive, so the file names are in place before TopicManager's
        // Awake.
        s.TopicManager.topicFileName_PT = topicPT;
        s.TopicManager.topicFileName_EN = topicEN;
        s.AnimationManager = Node(loading, "AnimationManager", typeof(AnimationManager)).GetComponent<AnimationManager>();
        s.AnnotationManager = Node(loading, "AnnotationManager", typeof(AnnotationManager)).GetComponent<AnnotationManager>();
        // An inspector field in a scene file, given here a material with an alpha-blended particle
        // shader.
        s.AnnotationManager.material = new Material(Shader.Find("Particles/Alpha Blended"));
        s.SaveManager = Node(loading, "SaveManager", typeof(SaveManager)).GetComponent<SaveManager>();
        s.SideMenuManager = Node(loading, "SideMenuManager", typeof(SideMenuManager), typeof(SideMenuLessonCreatorAndKeeper), typeof(SideMenuObjectsCreatorAndKeeper)).GetComponent<SideMenuManager>();
        s.KeyboardManager = Node(loading, "KeyboardManager", typeof(KeyboardManager)).GetComponent<KeyboardManager>();
        GameObject labelPrefab = Node(loading, "AnnotationLabelPrefab");
        // The label template is parked 1000 units below the scene, out of the main camera's view.
        labelPrefab.transform.position = new Vector3(0f, -1000f, 0f);
        Node(labelPrefab, "Label", typeof(UILabel), typeof(BoxCollider));
        Node(labelPrefab, "TrashLabel", typeof(BoxCollider));
        s.KeyboardManager.prefabLabel = labelPrefab;
        Node(loading, "InputManager", typeof(InputManager));
        // The lesson manager is the last object added under the root.
        TManager lesson = Node(loading, "UniqueLessonManager", typeof(TManager)).GetComponent<TManager>();
        s.Lesson = lesson;
        // setupManager runs while the root is still inactive, so the fields it sets are in place
        // at the manager's Awake.
        if (setupManager != null) setupManager(lesson);

        // The scene loads: every object becomes active together (Awake of all), then leaves the loading root.
        loading.SetActive(true);
        // ToArray copies the children first, because reparenting each one changes the collection
        // being enumerated; each child ends up at the scene root.
        foreach (Transform t in loading.transform.Cast<Transform>().ToArray()) t.parent = null;
        // The emptied root is destroyed at once, so Find cannot return it.
        UnityEngine.Object.DestroyImmediate(loading);
        // Errors thrown in Awake fail the build here, before the first frame.
        s.CheckNoExceptions();
        s.Run(1);
        return s;
    }

    /// <summary>Runs frames and fails on any exception a script threw meanwhile.</summary>
    public void Run(int frames)
    {
        UnityHost.RunFrames(frames);
        CheckNoExceptions();
    }

    /// <summary>
    /// Runs frames covering the given game time, then checks the exception log the same way Run
    /// does.
    /// </summary>
    public void RunSeconds(float seconds)
    {
        UnityHost.RunSeconds(seconds);
        CheckNoExceptions();
    }

    public void CheckNoExceptions()
    {
        // Every logged exception is listed in the message, not just the first.
        if (UnityHost.LoggedExceptions.Count > 0)
            throw new InvalidOperationException("The scene logged exceptions:\n" + string.Join("\n", UnityHost.LoggedExceptions));
    }

    /// <summary>Any object of the scene by name, inactive ones included.</summary>
    public static GameObject Find(string name)
    {
        // Returns the first object with that name in the host's list; with a duplicate name,
        // whichever comes first wins, and a missing name gives null.
        return UnityHost.AllGameObjects.FirstOrDefault(g => g.name == name);
    }

    /// <summary>
    /// The name must exist, since the result of Find is used directly.
    /// </summary>
    public static T Find<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

    /// <summary>Clicks an NGUI button as UICamera does.</summary>
    public static void Click(string name) { Find(name).SendMessage("OnClick"); }

    /// <summary>A click with the real mouse at a screen point: press, a frame, release, a frame.</summary>
    public void ClickAt(Vector3 screenPoint)
    {
        // Press and release each get their own frame, so scripts that poll the button see both
        // changes.
        UnityHost.SetMousePosition(screenPoint);
        UnityHost.SetMouseButton(0, true);
        Run(1);
        UnityHost.SetMouseButton(0, false);
        Run(1);
    }

    /// <summary>Two clicks 0.04 s apart, within SelectManager's double-click time.</summary>
    public void DoubleClick(Vector3 screenPoint)
    {
        ClickAt(screenPoint);
        ClickAt(screenPoint);
    }

    /// <summary>
    /// Projects the object's origin; the selectables built here have their colliders centred on it.
    /// </summary>
    public Vector3 ScreenPointOf(GameObject go) { return MainCamera.WorldToScreenPoint(go.transform.position); }

    /// <summary>The default objects, named as Exemplo/Celula_objs names them: Celula {Nucleo {Nucleolo}, Mitocondria}
    /// (Celula with transparency and a cut view), Virus with the extra hitbox VirusCauda, Luz (not in the objects
    /// menu) and the camera spot PontoDeVista.</summary>
    public static void AddDefaultObjects(GameObject sceneObjects)
    {
        // A unit-size cell at the origin; its children below are placed in its local space.
        SelectableObject cell = AddSelectable(sceneObjects, "Celula", Vector3.zero, 1f);
        cell.canAlpha = true;
        Renderer body = cell.GetComponent<Renderer>();
        // Transparency swaps the body's white material for a copy at 30% alpha.
        cell.transparencySetup.alphableObjects = new[] { new AlphableObject { solidMaterial = body.sharedMaterial, alphaMaterial = NewMaterial(new Color(1f, 1f, 1f, 0.3f)), objectsToSwitchMaterials = new[] { body } } };
        cell.canShowDetail = true;
        // The cut view starts inactive; detail mode hides the body renderer and activates this
        // object.
        GameObject cut = Node(cell.gameObject, "Corte", typeof(MeshRenderer));
        cut.SetActive(false);
        cell.detailSetup.objectsToHide = new[] { body };
        cell.detailSetup.objectsToActivate = new[] { cut };
        SelectableObject nucleus = AddSelectable(cell.gameObject, "Nucleo", new Vector3(0f, 0f, 0.75f), 0.3f);
        AddSelectable(nucleus.gameObject, "Nucleolo", new Vector3(0f, 0f, 0.2f), 0.1f);
        AddSelectable(cell.gameObject, "Mitocondria", new Vector3(0.35f, 0.3f, 0.6f), 0.2f);
        SelectableObject virus = AddSelectable(sceneObjects, "Virus", new Vector3(2f, 0f, 0f), 0.5f);
        // A separate collider 0.5 below Virus, counted as part of it through its hitboxes list.
        GameObject tail = Node(sceneObjects, "VirusCauda", typeof(BoxCollider));
        tail.transform.localPosition = new Vector3(2f, -0.5f, 0f);
        tail.GetComponent<BoxCollider>().size = Vector3.one * 0.3f;
        virus.hitboxes.Add(tail);
        // The object is in the scene but kept out of the objects menu.
        AddSelectable(sceneObjects, "Luz", new Vector3(-2f, 0f, 0f), 0.5f).shouldAppearAtHierarchyMenu = false;
        Node(sceneObjects, "PontoDeVista").transform.position = new Vector3(0f, 2f, 4f);
    }

    /// <summary>A SelectableObject as a scene holds one: box collider, renderer, a "Highlight" child (off)
    /// and the serialized lists and setups the inspector gives it.</summary>
    public static SelectableObject AddSelectable(GameObject parent, string name, Vector3 localPosition, float size)
    {
        GameObject go = Node(parent, name, typeof(MeshRenderer), typeof(BoxCollider), typeof(SelectableObject));
        go.transform.localPosition = localPosition;
        // The collider is a cube with sides equal to size; for example 0.3 gives a 0.3 cube.
        go.GetComponent<BoxCollider>().size = Vector3.one * size;
        go.GetComponent<Renderer>().sharedMaterial = NewMaterial(Color.white);
        // The Highlight child starts inactive and gets a material of its own.
        GameObject highlight = Node(go, "Highlight", typeof(MeshRenderer));
        highlight.GetComponent<Renderer>().sharedMaterial = NewMaterial(Color.white);
        highlight.SetActive(false);
        SelectableObject so = go.GetComponent<SelectableObject>();
        // The lists and setups are created empty rather than left null, as serialized inspector
        // fields would be, so scripts can iterate them without null checks.
        so.hitboxes = new List<GameObject>();
        so.highlights = new List<GameObject>();
        so.transparencySetup = new TransparencySetup { alphableObjects = new AlphableObject[0] };
        so.detailSetup = new DetailSetup { objectsToHide = new Renderer[0], objectsToActivate = new GameObject[0] };
        return so;
    }

    static Material NewMaterial(Color color)
    {
        // Each call makes a new Diffuse material, so no two objects share one.
        Material m = new Material(Shader.Find("Diffuse"));
        m.color = color;
        return m;
    }

    /// <summary>A child at local origin with unit scale, on the parent's layer, holding the given components.</summary>
    public static GameObject Node(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Parenting comes before the local values, so they are relative to the parent; the
            // layer is copied only here, at creation.
            go.transform.parent = parent.transform;
            go.layer = parent.layer;
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        // Components are added in the order given.
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    // A widget whose size in pixels is its scale; a button gets a collider and its ButtonCall script.
    static GameObject Widget<T>(GameObject parent, string name, float x, float y, float w, float h, params Type[] more) where T : UIWidget
    {
        // The widget type comes first, ahead of the extra components.
        GameObject go = Node(parent, name, new[] { typeof(T) }.Concat(more).ToArray());
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.transform.localScale = new Vector3(w, h, 1f);
        // Only a ButtonCall script brings a collider with it; other clickable widgets, such as
        // LaserRing, pass BoxCollider in the list.
        if (more.Any(t => t.Name.StartsWith("ButtonCall"))) go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>
    /// A 40×40 sprite with the given ButtonCall script, which also gives it a collider.
    /// </summary>
    static GameObject Button(GameObject parent, string name, Type script, float x, float y) { return Widget<UISprite>(parent, name, x, y, 40f, 40f, script); }

    static GameObject Label(GameObject parent, string name, float x, float y, float fontSize = 16f)
    {
        // A label's scale is its font size in pixels; the left pivot makes x mark where its text
        // starts.
        GameObject go = Widget<UILabel>(parent, name, x, y, fontSize, fontSize);
        go.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
        return go;
    }

    static void Stretch(GameObject go, float w, float h)
    {
        UIStretch s = go.AddComponent<UIStretch>();
        s.style = UIStretch.Style.Both;
        // The relative size is a fraction of the screen on each axis; for example 0.3 by 0.7.
        s.relativeSize = new Vector2(w, h);
    }

    void BuildInterface(GameObject loading)
    {
        UiRoot = Node(loading, "UI Root (2D)");
        // Set before any child is made, since Node copies the parent's layer.
        UiRoot.layer = GuiLayer;
        // Far from the 3D scene, scaled so a local unit is a screen pixel for the orthographic camera.
        UiRoot.transform.position = new Vector3(1000f, 0f, 0f);
        // An orthographic size of 1 shows 2 world units of height, and this scale fits
        // Screen.height local units into them. On a 600-pixel screen the scale is 1/300, so a
        // widget 300 units up lands on the top edge.
        UiRoot.transform.localScale = Vector3.one * (2f / Screen.height);
        GameObject cam = Node(UiRoot, "Camera", typeof(Camera));
        // 500 local units behind the widgets, facing them along +z.
        cam.transform.localPosition = new Vector3(0f, 0f, -500f);
        GuiCamera = cam.GetComponent<Camera>();
        GuiCamera.orthographic = true;
        GuiCamera.orthographicSize = 1f;
        GuiCamera.cullingMask = 1 << GuiLayer;

        GameObject bottom = Node(UiRoot, "BottomMenu");
        bottom.transform.localPosition = new Vector3(0f, -360f, 0f);
        // Only a sprite, with no button script and no collider.
        Node(bottom, "MainMenuBtn", typeof(UISprite));
        // Starting sprite names, as a scene file holds them.
        Button(bottom, "HighlightBtn", typeof(ButtonCallModeManager), -200f, 0f).GetComponent<UISprite>().spriteName = "HighlightBtnUp";
        Button(bottom, "CaptureBtn", typeof(ButtonCallModeManager), -150f, 0f).GetComponent<UISprite>().spriteName = "CameraBtnUp";
        Button(bottom, "AnnotationBtn", typeof(ButtonCallModeManager), -100f, 0f);
        Button(bottom, "TextBtn", typeof(ButtonCallModeManager), -50f, 0f);
        Button(bottom, "ConfigBtn", typeof(ButtonCallModeManager), 0f, 0f).GetComponent<UISprite>().spriteName = "ConfigBtnUp";
        Button(bottom, "LessonBtn", typeof(ButtonCallSideMenuManager), 50f, 0f);
        Button(bottom, "ObjectsBtn", typeof(ButtonCallSideMenuManager), 100f, 0f);
        Button(bottom, "PrevTopicBtn", typeof(ButtonCallTopicManager), 150f, 0f);
        Button(bottom, "NextTopicBtn", typeof(ButtonCallTopicManager), 200f, 0f);
        GameObject highlightMenu = Node(bottom, "HighlightMenu");
        highlightMenu.transform.localPosition = new Vector3(0f, 60f, 0f);
        string[] colors = { "Yellow", "Blue", "Red", "Purple", "Green", "Orange", "LightBlue", "LightGreen", "Pink", "Brown" };
        // Ten colour buttons 50 apart, from x -225 to 225.
        for (int i = 0; i < colors.Length; i++) Button(highlightMenu, "ColorBar" + colors[i], typeof(ButtonCallSelectManager), -225f + 50f * i, 0f);
        // Four pixels wider than the 40-pixel colour bars.
        Widget<UISprite>(highlightMenu, "SelectedColor", 0f, 0f, 44f, 44f, typeof(UIAnchor), typeof(HighlightMenuSelectedColor));
        GameObject capture = Node(bottom, "CaptureMenu");
        capture.transform.localPosition = new Vector3(0f, 60f, 0f);
        Widget<UISprite>(capture, "FilesList", -100f, 0f, 160f, 30f, typeof(UIPopupList));
        // Save, load and trash sit at x 0, 50 and 100: each name's index in the same list times
        // 50.
        foreach (string b in new[] { "SaveFileBtn", "LoadFileBtn", "TrashFileBtn" }) Button(capture, b, typeof(ButtonCallSaveManager), 50f * Array.IndexOf(new[] { "SaveFileBtn", "LoadFileBtn", "TrashFileBtn" }, b), 0f);
        Button(capture, "CaptureScreenShotBtn", typeof(ButtonCallModeManager), 150f, 0f);

        GameObject config = Node(UiRoot, "ConfigMenu");
        Widget<UISprite>(config, "ConfigWindowBackground", 0f, 0f, 400f, 300f);
        Button(config, "ConfigMenuClose", typeof(ButtonCallModeManager), 180f, 130f);
        // Both checkboxes start unchecked.
        Widget<UISprite>(config, "InvertYCheckBox", -100f, 50f, 30f, 30f, typeof(UICheckbox)).GetComponent<UICheckbox>().startsChecked = false;
        Widget<UISprite>(config, "ReferenceCrosshairCheckBox", -100f, 0f, 30f, 30f, typeof(UICheckbox)).GetComponent<UICheckbox>().startsChecked = false;
        foreach (string sliderName in new[] { "CameraSensitivitySlider", "SupportMessageTimeSlider" })
        {
            // UISlider is not a ButtonCall script, so its collider is passed in the list; the
            // camera slider sits at y -50 and the other at -100.
            GameObject sl = Node(config, sliderName, typeof(UISlider), typeof(BoxCollider));
            sl.transform.localPosition = new Vector3(-100f, sliderName.StartsWith("Camera") ? -50f : -100f, 0f);
            Widget<UISprite>(sl, "Background", 0f, 0f, 200f, 10f);
            Widget<UISprite>(sl, "Thumb", 0f, 0f, 20f, 20f);
        }

        GameObject helpBox = Node(UiRoot, "HelpMessageBox", typeof(UIStretch));
        helpBox.transform.localPosition = new Vector3(0f, 300f, 0f);
        // The message starts at x -280 and wraps at 560 pixels, so it spans -280 to 280.
        Label(helpBox, "HelpMessage", -280f, 0f).GetComponent<UILabel>().lineWidth = 560;
        Widget<UISprite>(UiRoot, "LaserRing", 450f, -300f, 30f, 30f, typeof(BoxCollider), typeof(LaserPointer));
        Widget<UISprite>(UiRoot, "ZoomSlider", 450f, 0f, 30f, 150f, typeof(BoxCollider), typeof(ButtonCallCameraZoom));
        GameObject ball = Node(UiRoot, "NavegationBall");
        ball.transform.localPosition = new Vector3(420f, -200f, 0f);
        Widget<UISprite>(ball, "NavegationBallBackController", 0f, 0f, 100f, 100f, typeof(BoxCollider), typeof(NavegationBall));
        Widget<UISprite>(ball, "Knob", 0f, 0f, 30f, 30f);
        Button(ball, "RotateBtn", typeof(ButtonCallNavegationBall), 60f, -60f);
        // RotateBtn and DragBtn share one position.
        Button(ball, "DragBtn", typeof(ButtonCallNavegationBall), 60f, -60f);

        GameObject selected = Node(UiRoot, "SelectedDisplay");
        selected.transform.localPosition = new Vector3(0f, -300f, 0f);
        for (int i = 1; i <= 4; i++)
        {
            // Btn1 to Btn4 sit at x -90, -30, 30 and 90; each image child is scaled 0.8 of its
            // 40-pixel button, which makes it 32 pixels.
            GameObject btn = Button(selected, "Btn" + i, typeof(ButtonCallSelectManager), -150f + 60f * i, 0f);
            Widget<UISprite>(btn, "Img" + i, 0f, 0f, 0.8f, 0.8f);
        }
        GameObject titleArea = Node(UiRoot, "SelectedObjectTitleArea");
        titleArea.transform.localPosition = new Vector3(0f, 340f, 0f);
        Label(titleArea, "SelectedObjectTitle", -140f, 0f);

        GameObject annotation = Node(UiRoot, "AnnotationMenu");
        annotation.transform.localPosition = new Vector3(-450f, 0f, 0f);
        Label(annotation, "AnnotationTitleLabel", 0f, 150f);
        Widget<UISprite>(annotation, "SizeColorPreview", 0f, 120f, 20f, 20f, typeof(UIStretch)).GetComponent<UIStretch>().relativeSize = new Vector2(0.03f, 0.05f);
        string[] annotationButtons = { "ColorBarBlue", "ColorBarRed", "ColorBarGreen", "ColorBarYellow", "ColorBarBlack", "BiggerBtn", "SmallerBtn", "UndoBtn", "EraserBtn", "PencilKeyboardBtn", "TrashBtn" };
        // Eleven buttons stacked 45 apart downward from y 80, so the last one sits at -370.
        for (int i = 0; i < annotationButtons.Length; i++) Button(annotation, annotationButtons[i], typeof(ButtonCallAnnotationManager), 0f, 80f - 45f * i);

        GameObject bar = Node(UiRoot, "AnimationBar");
        bar.transform.localPosition = new Vector3(0f, -250f, 0f);
        // The Play and Clock buttons hold image children at 0.8 of their size.
        Widget<UISprite>(Button(bar, "PlayBtn", typeof(ButtonCallAnimationManager), -200f, 0f), "PlayImg", 0f, 0f, 0.8f, 0.8f);
        Button(bar, "RewindBtn", typeof(ButtonCallAnimationManager), -150f, 0f);
        Button(bar, "ForwardBtn", typeof(ButtonCallAnimationManager), -100f, 0f);
        Button(bar, "CameraBtn", typeof(ButtonCallAnimationManager), -50f, 0f);
        Widget<UISprite>(Button(bar, "ClockBtn", typeof(ButtonCallAnimationManager), 0f, 0f), "ClockImg", 0f, 0f, 0.8f, 0.8f);
        GameObject speeds = Node(bar, "AnimationSpeedBar");
        speeds.transform.localPosition = new Vector3(0f, 50f, 0f);
        string[] speedNames = { "SpeedBtn18", "SpeedBtn14", "SpeedBtn12", "SpeedBtn1", "SpeedBtn2", "SpeedBtn4" };
        // Six speed buttons 50 apart, from x -125 to 125.
        for (int i = 0; i < speedNames.Length; i++)
            Button(speeds, speedNames[i], typeof(ButtonCallAnimationManager), -125f + 50f * i, 0f).GetComponent<UISprite>().spriteName = "ButtonBarMiddleUp";
        GameObject slider = Node(bar, "AnimationSlider", typeof(UISlider), typeof(BoxCollider));
        slider.transform.localPosition = new Vector3(50f, 0f, 0f);
        // UISlider calls SliderValueChange by name when its value changes.
        slider.GetComponent<UISlider>().functionName = "SliderValueChange";
        // The track is stretched to 30% of the screen width and 1.3% of its height.
        Widget<UISprite>(slider, "Background", 0f, 0f, 300f, 10f, typeof(UIStretch)).GetComponent<UIStretch>().relativeSize = new Vector2(0.3f, 0.013f);
        Widget<UISprite>(slider, "AnimSliderThumb", 0f, 0f, 20f, 20f, typeof(BoxCollider), typeof(SliderAnimationButton));

        BuildLessonMenu();
        BuildObjectsMenu();
    }

    // The side panel: a background the panel's clip is sized from, and a scrolled SubPanel holding the rows' table.
    GameObject SidePanel(string name)
    {
        GameObject menu = Node(UiRoot, name);
        // Both side menus are built at the same position, 500 to the left and 330 up.
        menu.transform.localPosition = new Vector3(-500f, 330f, 0f);
        GameObject background = Widget<UISprite>(menu, "Background", 0f, 0f, 1f, 1f, typeof(UIAnchor));
        // A 1×1 sprite stretched to 30% by 70% of the screen; SidePanelAdjuster is given it as its
        // reference.
        Stretch(background, 0.3f, 0.7f);
        background.AddComponent<SidePanelBackgroundAdjuster>();
        GameObject panel = Node(menu, "SubPanel", typeof(UIPanel), typeof(SidePanelAdjuster));
        panel.GetComponent<SidePanelAdjuster>().reference = background;
        GameObject table = Node(panel, "Table", typeof(UITable));
        // One column, so the rows stack vertically.
        table.GetComponent<UITable>().columns = 1;
        return table;
    }

    // One row: a stretched background button, a title label and a collapsed tween holding the row's contents.
    static GameObject Row(GameObject table, string name, string prefix, Type adjuster, Type buttonCall, string contentsName, float height)
    {
        // The row's root carries its adjuster script.
        GameObject row = Node(table, name, adjuster);
        // The background is the row's button. Its ButtonCall script gives it a collider, the
        // top-left pivot pins it to the row's origin, and it is stretched to 28% of the screen
        // width by the given height.
        GameObject background = Widget<UISprite>(row, prefix + "Background", 0f, 0f, 1f, 1f, buttonCall);
        background.GetComponent<UISprite>().pivot = UIWidget.Pivot.TopLeft;
        background.GetComponent<UISprite>().spriteName = "SideMenuHiddenItem";
        Stretch(background, 0.28f, height);
        Label(row, prefix + "Title", 10f, -15f).GetComponent<UILabel>().lineWidth = 260;
        GameObject contents = Node(row, contentsName, typeof(TweenScale));
        TweenScale ts = contents.GetComponent<TweenScale>();
        // The scale starts at from, which has zero height, so the contents stay collapsed until
        // the tween plays.
        ts.from = new Vector3(1f, 0f, 1f);
        contents.transform.localScale = ts.from;
        // 30 pixels below the title line.
        contents.transform.localPosition = new Vector3(0f, -30f, 0f);
        return contents;
    }

    void BuildLessonMenu()
    {
        GameObject table = SidePanel("LessonMenu");
        // The lesson row has no button, only a background, a title and a Parts table 40 pixels
        // down.
        GameObject lesson = Node(table, "LessonPrefab", typeof(SidePanelLessonAdjuster));
        GameObject lessonBackground = Widget<UISprite>(lesson, "LessonBackground", 0f, 0f, 1f, 1f);
        lessonBackground.GetComponent<UISprite>().pivot = UIWidget.Pivot.TopLeft;
        Stretch(lessonBackground, 0.3f, 0.05f);
        Label(lesson, "LessonTitle", 10f, -15f).GetComponent<UILabel>().lineWidth = 280;
        GameObject parts = Node(lesson, "Parts", typeof(UITable));
        parts.transform.localPosition = new Vector3(10f, -40f, 0f);
        parts.GetComponent<UITable>().columns = 1;
        // A part's contents are a one-column table of steps, and a step's contents are a
        // description label.
        Row(table, "PartPrefab", "Part", typeof(SidePanelPartAdjuster), typeof(ButtonCallSideMenuManager), "Steps", 0.04f).AddComponent<UITable>().columns = 1;
        GameObject description = Row(table, "StepPrefab", "Step", typeof(SidePanelStepAdjuster), typeof(ButtonCallSideMenuManager), "DescriptionTween", 0.04f);
        Label(description, "Description", 10f, -10f, 14f).GetComponent<UILabel>().lineWidth = 250;
    }

    void BuildObjectsMenu()
    {
        GameObject table = SidePanel("ObjectsMenu");
        // Object rows reuse the Step prefix and adjuster, but their background holds
        // ButtonCallSelectManager.
        GameObject description = Row(table, "ObjectPrefab", "Step", typeof(SidePanelStepAdjuster), typeof(ButtonCallSelectManager), "DescriptionTween", 0.04f);
        Label(description, "Description", 10f, -10f, 14f);
        // The row's first child is the background that Row creates first; UIButtonTween makes a
        // click on it play DescriptionTween.
        description.transform.parent.GetChild(0).gameObject.AddComponent<UIButtonTween>().tweenTarget = description;
    }
}
