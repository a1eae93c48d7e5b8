/*
 * Builds physics lesson scenes by hand and checks what their managers do over simulated time: a
 * runner on a straight track, an oblique hammer throw, boat and wind vectors, and the graph
 * ploter's expression reader. Build passes the lesson manager, the SceneObjects root and the UI
 * root to a lambda that creates nodes and fills the manager's inspector fields before Awake, and
 * it stores the scene for the other helpers. Step calls StepWasSelected directly and runs the
 * scene once. Drag imitates an NGUI knob drag by pressing, moving the mouse and releasing, and
 * Click finds a lesson button by name. The readers turn LineRenderers, animation states and labels
 * back into plain values for the assertions.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MotionLessonTests
{
    /// <summary>
    /// Set by Build, so each test must call Build or Hammer before it uses Step, Drag or the scene.
    /// </summary>
    LessonScene scene;

    static GameObject Go(string name) { return LessonScene.Find(name); }
    /// <summary>
    /// Wraps LessonScene.Node, which adds the given component types, then places the node at local
    /// (x, y, 0).
    /// </summary>
    static GameObject Node(GameObject parent, string name, float x = 0f, float y = 0f, params Type[] types)
    {
        GameObject go = LessonScene.Node(parent, name, types);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }
    /// <summary>
    /// UI buttons sit at local y -200 with a sprite, a box collider and the given script.
    /// </summary>
    static GameObject Ui(GameObject parent, string name, Type script, float x = 0f) { return Node(parent, name, x, -200f, typeof(UISprite), typeof(BoxCollider), script); }
    static GameObject Sel(GameObject parent, string name) { return LessonScene.AddSelectable(parent, name, Vector3.zero, 1f).gameObject; }
    static Material Mat() { return new Material(Shader.Find("Diffuse")); }
    /// <summary>
    /// Each clip is 10 s long and looping, and the first name becomes the default clip, so at least
    /// one name is required.
    /// </summary>
    static GameObject Clips(GameObject go, params string[] names)
    {
        Animation a = go.AddComponent<Animation>();
        foreach (string n in names) a.AddClip(new AnimationClip { name = n, length = 10f, wrapMode = WrapMode.Loop }, n);
        a.clip = a.GetClip(names[0]);
        return go;
    }
    /// <summary>
    /// Searches every host object by name; a match without a LineRenderer gives a null entry.
    /// </summary>
    static LineRenderer[] Lines(string name) { return UnityHost.AllGameObjects.Where(g => g.name == name).Select(g => g.GetComponent<LineRenderer>()).ToArray(); }
    static Vector3[] Points(LineRenderer lr) { return Enumerable.Range(0, lr.positionCount).Select(lr.GetPosition).ToArray(); }
    /// <summary>
    /// Single requires exactly one enabled animation state; the result reads like
    /// "Atleta@CorridaLenta 0.25", the clip name followed by the waypoint radius.
    /// </summary>
    static string Gait(AthleteBehaviour a) { return a.animation.Cast<AnimationState>().Single(s => s.enabled).name + " " + a.GetComponent<SeekSteer>().waypointRadius; }
    static string[] Labels() { return Go("GraphicsPlane").GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray(); }
    /// <summary>
    /// Sends OnClick to the first object with that name that also carries
    /// FisicaMecanicaCallSelectManager, and skips same-named objects without it.
    /// </summary>
    static void Click(string name) { UnityHost.AllGameObjects.First(g => g.name == name && g.GetComponent<FisicaMecanicaCallSelectManager>() != null).SendMessage("OnClick"); }
    /// <summary>
    /// Calls the lesson manager directly, bypassing the topic menu, then runs the scene once so the
    /// step takes effect.
    /// </summary>
    void Step(int lesson, int part, int step) { scene.Lesson.StepWasSelected(lesson, part, step); scene.Run(1); }

    // Presses an NGUI knob and moves the pointer from its screen point by offset, as the user drags it.
    void Drag(GameObject knob, Vector2 offset)
    {
        // The pointer moves while the knob is pressed and before the run, so the knob sees the
        // moved pointer during that run; the release comes afterwards.
        Vector3 at = scene.GuiCamera.WorldToScreenPoint(knob.transform.position);
        knob.SendMessage("OnPress", true);
        UnityHost.SetMousePosition(at + new Vector3(offset.x, offset.y, 0f));
        scene.Run(1);
        knob.SendMessage("OnPress", false);
    }

    // The standard scene; build sets the lesson's objects (under SceneObjects, UI root) and inspector fields before Awake.
    T Build<T>(Action<GameObject, T, GameObject> build) where T : UniqueLessonManager
    {
        // The empty first lambda adds no default objects; everything the lesson uses comes from
        // the caller's builder.
        scene = LessonScene.Build<T>(so => { }, m => build(Go("SceneObjects"), m, Go("UI Root (2D)")));
        return (T)scene.Lesson;
    }

    [Fact] // J34: a step's run changes speed, gait and trail at its distances; the panel shows S, v, a; graphs are plotted
    public void RunnerOnAStraightTrack()
    {
        movimento_retilineoUniqueManager m = Build<movimento_retilineoUniqueManager>((so, l, ui) =>
        {
            l.graphicPlane = Node(so, "GraphicsPlane", 0f, -50f);
            l.Alexis = Clips(Sel(so, "Alexis"), "Atleta@CorridaLenta", "Atleta@CorridaVelocidade");
            l.Alexis.AddComponent<SeekSteer>();
            l.athlete = l.Alexis.AddComponent<AthleteBehaviour>();
            l.athlete.center = Node(l.Alexis, "Center", 0f, 1f);
            l.Track = Sel(so, "Track");
            l.Ref = Sel(so, "Ref");
            l.theLines = Sel(so, "TheLines");
            l.AlexisInitPos = Node(so, "AlexisInitPos");
            l.Alexis40Pos = Node(so, "Alexis40Pos");
            // Alexis40Pos sits 26.1 along z.
            l.Alexis40Pos.transform.position = new Vector3(0f, 0f, 26.1f);
            // Four camera views at x 0 to 3, all at y 5.
            l.camViews = Enumerable.Range(0, 4).Select(i => Node(so, "CamView" + i, i, 5f)).ToArray();
            l.target = Node(so, "Target");
            l.athleteUI = Node(ui, "AthleteUI");
            l.panel = Node(l.athleteUI, "AthletePanel", 300f, 300f, typeof(UILabel)).GetComponent<UILabel>();
            foreach (string b in new[] { "SpeedBtn1", "SpeedBtn2" }) Ui(l.athleteUI, b, typeof(FisicaMecanicaCallSelectManager));
            l.materials = new[] { Mat(), Mat(), Mat() };
            l.axisMaterial = l.AlexisTailMaterial = Mat();
        });
        AthleteBehaviour a = m.athlete;
        // Step 0/0/8 starts the run; the panel lines use NGUI colour codes for a green S, a blue v
        // and a red a.
        Step(0, 0, 8);
        scene.RunSeconds(4f);
        Assert.Equal("[00ff00]S=12 m\n[0000ff]v=6.51 m/s\n[ff0000]a=0 m/s²", m.panel.text);
        // The gait string shows the animation change and the waypoint radius together: fast
        // running with radius 0.8 after 4 s, then slow running with 0.25 after 3 s more.
        Assert.Equal("Atleta@CorridaVelocidade 0.8", Gait(a));
        scene.RunSeconds(3f);
        Assert.Equal("Atleta@CorridaLenta 0.25", Gait(a));
        scene.RunSeconds(4f);
        LineRenderer[] tails = Lines("AlexisTail");
        // Three tail segments coloured green, blue and yellow; consecutive segments share an end
        // point, and the last one ends one unit above the athlete.
        Assert.Equal(new[] { Color.green, Color.blue, new Color(1f, 1f, 0f) }, tails.Select(t => t.material.color));
        Assert.Equal(Points(tails[0])[1], Points(tails[1])[0]);
        Assert.Equal(a.transform.position + Vector3.up, Points(tails[2])[1]);
        // Eleven seconds after the step the athlete has stopped between z 22.8 and 23, and the
        // panel reads zero.
        Assert.InRange(a.transform.position.z, 22.8f, 23f);
        Assert.Equal("[00ff00]S=0 m\n[0000ff]v=0.00 m/s\n[ff0000]a=0 m/s²", m.panel.text);

        // Moving to step 0/1/0 removes the tails and draws one Plot line.
        Step(0, 1, 0);
        Assert.Empty(Lines("AlexisTail"));
        Vector3[] v = Points(Lines("Plot").Single());
        // Every plotted point lies on the plane z = -1.5 with x within ±2.5, and there are more
        // than ten points.
        Assert.True(v.All(p => p.z == -1.5f && p.x >= -2.5f && p.x <= 2.5f) && v.Length > 10);
        Assert.Equal(new[] { "t", "v" }, Labels());
        // SpeedBtn2 sets the acceleration, adds two more plots and relabels the axes Time and
        // Space.
        Click("SpeedBtn2");
        scene.Run(1);
        Assert.Equal(0.0002f, a.acceleration);
        Assert.Equal(3, Lines("Plot").Length);
        Assert.Equal(new Vector3(5f, 0f, -3.5f), Points(Lines("Plot")[1]).Last());
        Assert.Equal(new[] { "Time", "Space" }, Labels());
    }

    [Fact] // J34 rule: the ploter reads the expressions the manager builds (precedence, signs, exponent form) and draws only inside its axes
    public void PloterReadsExpressionsAndClips()
    {
        UnityHost.Reset();
        GraphicPloter gp = new GameObject("Plane").AddComponent<GraphicPloter>();
        gp.origin = Vector2.zero;
        double?[] at2 = new[] { "1+2*3^2/9-x", "2^-1*(x+2)", "-x^2+5", "(x)*(-0.5)/2+1", "2.5E-01*x", "x-3" }.Select(f =>
        {
            gp.function = f;
            gp.Draw(new Vector2(2f, 2f), null);
            // After each Draw the line is read from the last child; a line with no points maps to
            // null.
            LineRenderer lr = gp.transform.GetChild(gp.transform.childCount - 1).GetComponent<LineRenderer>();
            return lr.positionCount == 0 ? null : (double?)Math.Round(lr.GetPosition(0).z, 4);
        }).ToArray();
        // Worked values at x = 2: 1+2*9/9-2 = 1, 0.5*(2+2) = 2, -4+5 = 1 (the exponent binds
        // before the unary minus), 2*(-0.5)/2+1 = 0.5 and 0.25*2 = 0.5. The last, 2-3 = -1, falls
        // outside the axes and leaves no points.
        Assert.Equal(new double?[] { 1, 2, 1, 0.5, 0.5, null }, at2);
    }

    /// <summary>
    /// Builds the hammer scene: slider and knob UI, a thrower with an animated athlete, a physics
    /// hammer that traces its path, a ground and a camera target.
    /// </summary>
    movimento_obliquoUniqueManager Hammer()
    {
        return Build<movimento_obliquoUniqueManager>((so, m, ui) =>
        {
            m.hammerUI = Node(ui, "HammerUI");
            m.hammerSlider = Node(m.hammerUI, "HammerSlider", -300f, -200f, typeof(UISlider), typeof(BoxCollider)).GetComponent<UISlider>();
            // The slider reports each value change by calling SliderValueChange on the manager's
            // object.
            m.hammerSlider.eventReceiver = m.gameObject;
            m.hammerSlider.functionName = "SliderValueChange";
            // This relativeSize (0.5, 0.02) is what the fullSize check reads back, since 512 and
            // 15.36 are those fractions of 1024 and 768.
            Node(m.hammerSlider.gameObject, "Background", 10f, 0f, typeof(UISprite), typeof(UIStretch)).GetComponent<UIStretch>().relativeSize = new Vector2(0.5f, 0.02f);
            foreach (string b in new[] { "LaunchButton", "SpinButton" }) Ui(m.hammerUI, b, typeof(FisicaMecanicaCallSelectManager));
            HammerBehaviour h = m.hammer = Node(so, "Thrower", 0f, 0f, typeof(HammerBehaviour)).GetComponent<HammerBehaviour>();
            h.controller = Ui(m.hammerUI, "HammerKnob", typeof(HammerController), 200f).GetComponent<HammerController>();
            h.controller.arrow = Node(m.hammerUI, "HammerArrow");
            h.animatedObject = Clips(Node(h.gameObject, "Atleta"), "Take 001", "Take 002", "Take 003");
            h.dasHammerOriginalTransform = Node(h.gameObject, "HammerStart", 0f, 1f);
            h.attachedHammer = Node(h.gameObject, "AttachedHammer");
            h.dasHammer = Node(so, "Hammer", 0f, 1f, typeof(Rigidbody), typeof(BoxCollider), typeof(HammerCollider), typeof(PathTracer), typeof(AlterMaterialRenderQueue));
            h.dasHammer.GetComponent<BoxCollider>().size = Vector3.one * 0.3f;
            // The hammer's rigidbody starts with gravity off.
            h.dasHammer.rigidbody.useGravity = false;
            h.dasHammer.GetComponent<HammerCollider>().parent = h;
            h.pathTracer = h.dasHammer.GetComponent<PathTracer>();
            h.pathTracer.traceMaterial = Mat();
            h.dasHammer.GetComponent<AlterMaterialRenderQueue>().pushBackInQueueBy = 10;
            // A ground box 1 high centred at y -0.5 has its top at y 0, which is where the landing
            // check expects the hammer to rest.
            Node(so, "Ground", 0f, -0.5f, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(200f, 1f, 200f);
            m.target = Node(so, "Target");
        });
    }

    [Fact] // J35: slider and knob set the throw; 9.4 s after LaunchButton the hammer flies, traced, until it meets the ground; SpinButton spins
    public void HammerThrow()
    {
        movimento_obliquoUniqueManager m = Hammer();
        HammerBehaviour h = m.hammer;
        Animation body = Go("Atleta").animation;
        // The hammer UI stays hidden until a step is selected.
        scene.Run(5);
        Assert.False(m.hammerUI.activeSelf);
        Assert.Equal(new Vector2(512f, 15.36f), m.hammerSlider.fullSize);
        Step(0, 0, 0);
        m.hammerSlider.sliderValue = 0.6f;
        // A slider value of 0.6 gives an initial velocity of 0.3.
        Assert.Equal(0.3f, h.initialVelocity, 4);
        Drag(Go("HammerKnob"), new Vector2(100f, 100f));
        // A drag of (100, 100) gives atan(100/100) = 45 degrees.
        Assert.Equal(45f, h.controller.angle, 3);

        Click("LaunchButton");
        // 9.3 s after LaunchButton the hammer is still hidden while Take 001 plays; by 9.5 s it is
        // Launched and the camera hovers at 45.
        scene.RunSeconds(9.3f);
        Assert.False(h.dasHammer.activeSelf);
        Assert.True(body.IsPlaying("Take 001"));
        scene.RunSeconds(0.2f);
        Assert.Equal(HammerBehaviour.HammerState.Launched, h.currentState);
        Assert.Equal(45f, scene.CameraHover.distance);
        scene.RunSeconds(3f);
        Vector3 landed = h.dasHammer.transform.position;
        Assert.Equal(HammerBehaviour.HammerState.Idle, h.currentState);
        // Three seconds later the hammer is Idle near x -19, just above the ground.
        Assert.True(landed.x > -19.5f && landed.x < -18.5f && landed.y > 0f && landed.y < 0.2f, landed.ToString());
        Vector3[] trail = Points(h.dasHammer.GetComponentsInChildren<LineRenderer>().Last());
        Assert.Equal(landed, trail.Last());
        // The trail ends at the landing point, and its length is the sum of the distances between
        // consecutive points.
        Assert.InRange(trail.Zip(trail.Skip(1), Vector3.Distance).Sum(), 6f, 7.5f);

        Click("SpinButton");
        scene.Run(1);
        // SpinButton plays Take 003, which gives way to Take 002 within 5.8 s.
        Assert.True(body.IsPlaying("Take 003"));
        scene.RunSeconds(5.8f);
        Assert.True(body.IsPlaying("Take 002") && !body.IsPlaying("Take 003"));
    }

    [Fact] // J35 rule: the hammer knob keeps its angle for a pointer below it, stops at 90, and a touch overrides the mouse
    public void HammerKnobAngle()
    {
        movimento_obliquoUniqueManager m = Hammer();
        scene.Run(5);
        Step(0, 0, 0);
        GameObject knob = Go("HammerKnob");
        Drag(knob, new Vector2(100f, 100f));
        // A pointer below the knob leaves the 45-degree angle unchanged.
        Drag(knob, new Vector2(100f, -100f));
        Assert.Equal(45f, m.hammer.controller.angle, 3);
        Drag(knob, new Vector2(-100f, 10f));
        // A pointer up and to the left clamps the angle at 90.
        Assert.Equal(90f, m.hammer.controller.angle);
        // The touch sits (100, 57.735) from the knob, and atan(57.735/100) = 30 degrees since tan
        // 30° ≈ 0.57735; the mouse drag of (-100, 10) is ignored in favour of the touch.
        UnityHost.SetTouches(new Touch { position = (Vector2)scene.GuiCamera.WorldToScreenPoint(knob.transform.position) + new Vector2(100f, 57.735f) });
        Drag(knob, new Vector2(-100f, 10f));
        Assert.Equal(30f, m.hammer.controller.angle, 2);
    }

    [Fact] // J36: step 0 follows the boat; knobs turn boat and wind; the sum step moves the scenery by their sum with its arrow and label
    public void BoatAndWindVectors()
    {
        VetorialUniqueManager m = Build<VetorialUniqueManager>((so, l, ui) =>
        {
            UnityHost.DataPath = UnityHost.PersistentDataPath;
            l.boatUI = Node(ui, "BoatUI");
            l.boatController = Ui(l.boatUI, "BoatKnob", typeof(BoatController), -200f).GetComponent<BoatController>();
            l.boatController.arrow = Node(l.boatUI, "BoatArrow");
            l.windController = Ui(l.boatUI, "WindKnob", typeof(WindController), 200f).GetComponent<WindController>();
            l.windController.arrow = Node(l.boatUI, "WindArrow");
            BoatBehaviour b = l.boat = Node(so, "Boat", 0f, 0f, typeof(BoatBehaviour)).GetComponent<BoatBehaviour>();
            Wind w = l.wind = Node(b.gameObject, "Wind", 0f, 2f, typeof(MeshRenderer), typeof(Wind)).GetComponent<Wind>();
            b.boatController = w.boatController = l.boatController;
            b.windController = w.windController = l.windController;
            b.velocityLabel = Node(l.boatUI, "VelocityLabel", 0f, 300f, typeof(UILabel)).GetComponent<UILabel>();
            b.vento = w.transform;
            b.controller = Node(l.boatUI, "BoatVectors", -300f, 200f);
            b.idealPos = Node(so, "IdealPos");
            b.everything = Node(so, "Everything");
            b.arrowMaterial = w.arrowMaterial = Mat();
            b.auxMaterial = w.arrowAuxMaterial = Mat();
            w.controller = Node(l.boatUI, "WindVectors", -300f, 200f);
            w.resultantArrow = Node(b.gameObject, "Resultant");
            l.target = Node(so, "Target");
        });
        Transform world = Go("Everything").transform;
        Step(0, 0, 0);
        // Step 0 parents the camera target to the boat and hovers at 15 without moving the
        // scenery.
        Assert.Same(m.boat.transform, m.target.transform.parent);
        Assert.Equal(15f, scene.CameraHover.distance);
        Vector3 p = world.position;
        scene.Run(1);
        Assert.Equal(p, world.position);

        Step(0, 1, 1);
        // Dragging the boat knob left turns the boat to 270 degrees, and dragging the wind knob
        // down sets the wind to 180.
        Drag(Go("BoatKnob"), new Vector2(-100f, 0f));
        Drag(Go("WindKnob"), new Vector2(0f, -100f));
        Assert.Equal(270f, m.boat.transform.eulerAngles.y, 3);
        Assert.Equal(180f, m.wind.angle, 3);
        p = world.position;
        scene.Run(1);
        // Each run moves the scenery 0.1414 and the label reads 1.41 m/s; 1.41 is about √2, and
        // the resultant arrow's 225 lies halfway between 270 and 180.
        Assert.Equal(0.1414f, (world.position - p).magnitude, 4);
        Assert.Equal("V = 1.41 m/s", m.boat.velocityLabel.text);
        Assert.Equal(0.1131f, (m.wind.lr.GetPosition(1) - m.wind.lr.GetPosition(0)).magnitude, 4);
        Transform arrow = m.wind.resultantArrow.transform;
        Assert.True(arrow.gameObject.activeSelf);
        Assert.Equal(225f, arrow.eulerAngles.y, 1);
        Assert.Equal(0.0424f, arrow.localScale.y, 4);

        Vector3 ideal = Go("IdealPos").transform.position;
        // With the scenery moved 100 off IdealPos, one run leaves it only 0.1414 from IdealPos,
        // the displacement of a single run, so it was put back at IdealPos before moving.
        world.position = ideal + new Vector3(100f, 0f, 0f);
        scene.Run(1);
        Assert.Equal(0.1414f, (world.position - ideal).magnitude, 4);

        Step(0, 0, 0);
        // Back at step 0/0/0 both line renderers are emptied, and the wind sits 2 above the boat,
        // its local offset.
        Assert.Equal(new[] { 0, 0 }, new[] { m.boat.lr.positionCount, m.wind.lr.positionCount }); // Projection draws no arrow
        Assert.Equal(0f, Vector3.Distance(m.boat.transform.position + new Vector3(0f, 2f, 0f), m.wind.transform.position), 4);
    }
}
