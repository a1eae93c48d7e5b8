/*
 * Runs a straight-line motion lesson around a running athlete. Each step selection removes old
 * trails, resets the athlete's position and motion values, moves the camera, sets highlights and
 * may start a coloured LineRenderer trail. Every frame, Update scales the athlete's raw space,
 * velocity and acceleration for a text panel. It also advances a state machine in AlexisState.
 * That machine stretches the active trail to the runner and, at set scaled distances, starts a new
 * coloured segment and changes velocity or acceleration. Finally it stops the athlete. The trail
 * fields and AlexisState are shared between StepWasSelected and Update. Acceleration buttons and a
 * timed coroutine redraw plots through DrawGraphics.
 */
using UnityEngine;
using System.Collections;
using System;

public class movimento_retilineoUniqueManager : UniqueLessonManager
{
    public GameObject target;
    public GameObject athleteUI;
    public GameObject graphicsCam;
    public AthleteBehaviour athlete;
    public GameObject graphicHolder;
    public UILabel panel;
    public Material[] materials;
    public Material axisMaterial;
    public GameObject graphicPlane;
    public GameObject Alexis;
    public GameObject AlexisInitPos;
    public GameObject Alexis40Pos;
    public GameObject Track;
    public GameObject[] LinePoinsts;
    public GameObject[] camViews;
    public GameObject theLines;
    /// <summary>
    /// Added as a component on Alexis itself by steps 5 to 7; only state 1 moves its end point.
    /// </summary>
    private LineRenderer AlexisTail;
    /// <summary>
    /// AlexisTail1 to 3 are separate GameObjects, so one run can leave several differently coloured
    /// segments joined end to end. Steps 8 to 10 create the first segment, and Update creates the
    /// second and third at distance thresholds.
    /// </summary>
    private GameObject AlexisTail1;
    private GameObject AlexisTail2;
    private GameObject AlexisTail3;
    /// <summary>
    /// Steps 5 to 7 change this shared material's colour directly. Steps 8 and later colour
    /// t.material instead, and that getter gives each renderer its own copy, so those colours stay
    /// separate.
    /// </summary>
    public Material AlexisTailMaterial;
    /// <summary>
    /// 0 means idle. 1 is the single trail of step 5. States 2 to 4 run the chain of step 8, states
    /// 5 to 7 the chain of step 9, and states 8 and 9 the chain of step 10.
    /// </summary>
    int AlexisState = 0;
    public GameObject Ref;

    /// <summary>
    /// These ratios turn the athlete's raw values into the numbers shown on the panel; the scaled
    /// space is also what the Update thresholds compare. For example, a raw space of 0.5 gives
    /// about 22.99.
    /// </summary>
    private const float spaceRatio = 45.977013f;
    private const float velocityRatio = 45.833336f;
    private const float AccelerationRatio = 45.289856f;

    /// <summary>
    /// The plotter added in Initialize, used only by lesson 0, part 1, step 0.
    /// </summary>
    private GraphicPloter gp;
    private GameObject graphicsPlane;


    protected override void Initialize()
    {
        // Needs an object named GraphicsPlane in the scene, and adds a new plotter component to it
        // each time this runs.
        graphicsPlane = GameObject.Find("GraphicsPlane");
        gp = graphicsPlane.AddComponent<GraphicPloter>();
        gp.width = 0.08f;
    }


    public override void ObjectWasSelected(SelectableObject obj)
    {
    }

    public override void StepWasSelected(int lesson, int part, int step)
    {
        Debug.Log("Lesson: " + lesson + "; Part: " + part + "; Step: " + step);
        // Every step starts by destroying the trails the previous step made. Without this, old
        // trails stay on screen and new ones pile up. AlexisTail is a component on Alexis, so
        // destroying it removes only the renderer and leaves the runner. The other trails' own
        // material copies go with them.
        if (AlexisTail != null) GameObject.DestroyImmediate(AlexisTail);
        if (AlexisTail1 != null) { Destroy(AlexisTail1.renderer.material); GameObject.DestroyImmediate(AlexisTail1); }
        if (AlexisTail2 != null) { Destroy(AlexisTail2.renderer.material); GameObject.DestroyImmediate(AlexisTail2); }
        if (AlexisTail3 != null) { Destroy(AlexisTail3.renderer.material); GameObject.DestroyImmediate(AlexisTail3); }
        AlexisState = 0;

        // Steps 0 to 3 differ only in camera view, whether Ref is shown and which object is
        // highlighted. Each puts the athlete at rest at the start marker.
        if (lesson == 0 && part == 0 && step == 0)
        {
            selectManager.Hide(theLines.GetComponent<SelectableObject>());
            selectManager.Hide(Ref.GetComponent<SelectableObject>());
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(camViews[0]);
            athlete.velocity = 0;
            athlete.acceleration = 0;
            athlete.space = 0;
            athlete.gameObject.transform.position = AlexisInitPos.transform.position;
            athlete.gameObject.transform.localRotation = AlexisInitPos.transform.localRotation;
            selectManager.UnhighlightAll();
            selectManager.HighlightSingleObject(Alexis.GetComponent<SelectableObject>(), "blue");
            AlexisState = 0;
        }
        else if (lesson == 0 && part == 0 && step == 1)
        {
            selectManager.Hide(theLines.GetComponent<SelectableObject>());
            selectManager.Hide(Ref.GetComponent<SelectableObject>());
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(camViews[1]);
            athlete.velocity = 0;
            athlete.acceleration = 0;
            athlete.space = 0;
            athlete.gameObject.transform.position = AlexisInitPos.transform.position;
            athlete.gameObject.transform.localRotation = AlexisInitPos.transform.localRotation;
            selectManager.UnhighlightAll();
            selectManager.HighlightSingleObject(Alexis.GetComponent<SelectableObject>(), "green");
            AlexisState = 0;
        }
        else if (lesson == 0 && part == 0 && step == 2)
        {
            selectManager.Hide(theLines.GetComponent<SelectableObject>());
            selectManager.Hide(Ref.GetComponent<SelectableObject>());
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(camViews[2]);
            athlete.velocity = 0;
            athlete.acceleration = 0;
            athlete.space = 0;
            athlete.gameObject.transform.position = AlexisInitPos.transform.position;
            athlete.gameObject.transform.localRotation = AlexisInitPos.transform.localRotation;
            selectManager.UnhighlightAll();
            selectManager.HighlightSingleObject(Track.GetComponent<SelectableObject>(), "yellow");
            AlexisState = 0;
        }
        else if (lesson == 0 && part == 0 && step == 3)
        {
            selectManager.Hide(theLines.GetComponent<SelectableObject>());
            selectManager.Show(Ref.GetComponent<SelectableObject>());
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(camViews[3]);
            athlete.velocity = 0;
            athlete.acceleration = 0;
            athlete.space = 0;
            athlete.gameObject.transform.position = AlexisInitPos.transform.position;
            athlete.gameObject.transform.localRotation = AlexisInitPos.transform.localRotation;
            selectManager.UnhighlightAll();
            selectManager.HighlightSingleObject(Ref.GetComponent<SelectableObject>(), "lightGreen");
            AlexisState = 0;
        }
        else if (lesson == 0 && part == 0 && step == 4)
        {
            selectManager.Show(theLines.GetComponent<SelectableObject>());
            selectManager.Show(Ref.GetComponent<SelectableObject>());
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(camViews[3]);
            athlete.velocity = 0;
            athlete.acceleration = 0;
            athlete.space = 0;
            athlete.gameObject.transform.position = AlexisInitPos.transform.position;
            athlete.gameObject.transform.localRotation = AlexisInitPos.transform.localRotation;
            selectManager.UnhighlightAll();
            AlexisState = 0;
        }
        else if (lesson == 0 && part == 0 && step == 5)
        {
            selectManager.Show(theLines.GetComponent<SelectableObject>());
            selectManager.Show(Ref.GetComponent<SelectableObject>());
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(camViews[3]);
            athlete.acceleration = 0;
            athlete.space = 0;
            athlete.gameObject.transform.position = AlexisInitPos.transform.position;
            athlete.gameObject.transform.localRotation = AlexisInitPos.transform.localRotation;
            selectManager.UnhighlightAll();
            athlete.velocity = 0.0952f;

            AlexisTail = Alexis.AddComponent<LineRenderer>();
            AlexisTail.SetWidth(0.5f, 0.5f);
            // This colours the shared material itself, so any other renderer using it changes too.
            AlexisTailMaterial.color = new Color(0, 0, 1);
            AlexisTail.material = AlexisTailMaterial;
            AlexisTail.SetVertexCount(2);
            AlexisTail.SetPosition(0, Alexis.transform.position + new Vector3(0, 1, 0));
            AlexisTail.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
            AlexisState = 1;
        }
        else if (lesson == 0 && part == 0 && step == 6)
        {
            selectManager.Show(theLines.GetComponent<SelectableObject>());
            selectManager.Show(Ref.GetComponent<SelectableObject>());
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(camViews[3]);
            athlete.velocity = 0;
            athlete.acceleration = 0;
            athlete.space = 0;
            athlete.gameObject.transform.position = Alexis40Pos.transform.position;
            athlete.gameObject.transform.localRotation = Alexis40Pos.transform.localRotation;
            selectManager.UnhighlightAll();

            AlexisTail = Alexis.AddComponent<LineRenderer>();
            AlexisTail.SetWidth(0.5f, 0.5f);
            AlexisTailMaterial.color = new Color(0, 1, 1);
            AlexisTail.material = AlexisTailMaterial;
            AlexisTail.SetVertexCount(2);
            AlexisTail.SetPosition(0, AlexisInitPos.transform.position + new Vector3(0, 1, 0));
            AlexisTail.SetPosition(1, Alexis40Pos.transform.position + new Vector3(0, 1, 0));
            AlexisState = 0;
        }
        else if (lesson == 0 && part == 0 && step == 7)
        {
            selectManager.Show(theLines.GetComponent<SelectableObject>());
            selectManager.Show(Ref.GetComponent<SelectableObject>());
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(camViews[3]);
            athlete.velocity = 0;
            athlete.acceleration = 0;
            athlete.space = 0;
            athlete.gameObject.transform.position = Alexis40Pos.transform.position;
            athlete.gameObject.transform.localRotation = Alexis40Pos.transform.localRotation;
            selectManager.UnhighlightAll();

            AlexisTail = Alexis.AddComponent<LineRenderer>();
            AlexisTail.SetWidth(0.5f, 0.5f);
            AlexisTailMaterial.color = new Color(0, 1, 1);
            AlexisTail.material = AlexisTailMaterial;
            AlexisTail.SetVertexCount(2);
            AlexisTail.SetPosition(0, AlexisInitPos.transform.position + new Vector3(0, 1, 0));
            AlexisTail.SetPosition(1, Alexis40Pos.transform.position + new Vector3(0, 1, 0));
            AlexisState = 0;
        }
        else if (lesson == 0 && part == 0 && step == 8)
        {
            selectManager.Show(theLines.GetComponent<SelectableObject>());
            selectManager.Show(Ref.GetComponent<SelectableObject>());
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(camViews[3]);
            athlete.velocity = 0;
            athlete.acceleration = 0;
            athlete.space = 0;
            athlete.gameObject.transform.position = AlexisInitPos.transform.position;
            athlete.gameObject.transform.localRotation = AlexisInitPos.transform.localRotation;
            selectManager.UnhighlightAll();
            athlete.velocity = 0.06f;
            AlexisTail1 = new GameObject("AlexisTail");
            LineRenderer t = AlexisTail1.AddComponent<LineRenderer>();
            t.SetWidth(0.5f, 0.5f);
            t.material = AlexisTailMaterial;
            // The getter copies the material for this renderer, so this colour leaves
            // AlexisTailMaterial unchanged.
            t.material.color = new Color(0, 1, 0);
            t.SetVertexCount(2);
            t.SetPosition(0, AlexisInitPos.transform.position + new Vector3(0, 1, 0));
            t.SetPosition(1, AlexisInitPos.transform.position + new Vector3(0, 1, 0));
            AlexisState = 2;
        }
        else if (lesson == 0 && part == 0 && step == 9)
        {
            selectManager.Show(theLines.GetComponent<SelectableObject>());
            selectManager.Show(Ref.GetComponent<SelectableObject>());
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(camViews[3]);
            athlete.acceleration = 0;
            athlete.space = 0;
            athlete.gameObject.transform.position = AlexisInitPos.transform.position;
            athlete.gameObject.transform.localRotation = AlexisInitPos.transform.localRotation;
            selectManager.UnhighlightAll();
            athlete.velocity = 0.06f;
            AlexisTail1 = new GameObject("AlexisTail");
            LineRenderer t = AlexisTail1.AddComponent<LineRenderer>();
            t.SetWidth(0.5f, 0.5f);
            t.material = AlexisTailMaterial;
            t.material.color = new Color(1, 0, 0);
            t.SetVertexCount(2);
            t.SetPosition(0, AlexisInitPos.transform.position + new Vector3(0, 1, 0));
            t.SetPosition(1, AlexisInitPos.transform.position + new Vector3(0, 1, 0));
            AlexisState = 5;
        }
        else if (lesson == 0 && part == 0 && step == 10)
        {
            selectManager.Show(theLines.GetComponent<SelectableObject>());
            selectManager.Show(Ref.GetComponent<SelectableObject>());
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(camViews[3]);
            athlete.acceleration = 0;
            athlete.space = 0;
            athlete.gameObject.transform.position = AlexisInitPos.transform.position;
            athlete.gameObject.transform.localRotation = AlexisInitPos.transform.localRotation;
            selectManager.UnhighlightAll();
            athlete.velocity = 0.07f;
            athlete.acceleration = -0.0025f;
            AlexisTail1 = new GameObject("AlexisTail");
            LineRenderer t = AlexisTail1.AddComponent<LineRenderer>();
            t.SetWidth(0.5f, 0.5f);
            t.material = AlexisTailMaterial;
            t.material.color = new Color(1, 0.66f, 0.33f);
            t.SetVertexCount(2);
            t.SetPosition(0, AlexisInitPos.transform.position + new Vector3(0, 1, 0));
            t.SetPosition(1, AlexisInitPos.transform.position + new Vector3(0, 1, 0));
            AlexisState = 8;
        }
        else if (lesson == 0 && part == 1 && step == 0)
        {
            selectManager.Hide(theLines.GetComponent<SelectableObject>());
            selectManager.Hide(Ref.GetComponent<SelectableObject>());
            target.transform.parent = athlete.center.transform;
            target.transform.localPosition = new Vector3(0, 0, 0);
            athlete.acceleration = 0;
            athlete.velocity = 0.06f;
            GraphicPloter.CleanAll();
            gp.function = "3.5";
            gp.origin = new Vector2(-2.5f, -5);
            gp.scale = new Vector2(5, 10);
            gp.Draw(new Vector2(-15, 15), materials[1]);
            gp.markInterval = new float[] { 1, 1 };
            gp.markSize = 0.1f;
            gp.axisNames = new string[] { "t", "v" };
            gp.axisPivots = new UIWidget.Pivot[] { UIWidget.Pivot.BottomRight, UIWidget.Pivot.TopRight };
            gp.DrawCoords(axisMaterial);
        }
        // This runs after every branch, including triples that match none.
        athleteUI.SetActive(true);
    }

    public override void ExecuteUniqueAction(string name)
    {
    }

    public override void CrossSectionHasChanged(SelectableObject obj, bool showing)
    {
    }

    /// <summary>
    /// Raises raw acceleration by 0.0002 and redraws three curves. The first is a constant of
    /// acceleration times 75000; the other two are built from velocity. For example, acceleration
    /// 0.0002 and velocity 0.06 give "15", "(x)*(0.3)/2" and "(x^2)*(0.3)/500", allowing for float
    /// formatting.
    /// </summary>
    public void IncreaseAccel()
    {
        athlete.acceleration += 0.0002f;
        DrawGraphics(string.Empty + athlete.acceleration * 5 * 15000,
             "(x)*(" + athlete.velocity * 5 + ")/2",
             "(x^2)*(" + athlete.velocity * 5 + ")/500");
    }

    /// <summary>
    /// Same as IncreaseAccel but subtracts. Nothing bounds the value, so repeated calls drive it
    /// negative.
    /// </summary>
    public void DecreaseAccel()
    {
        athlete.acceleration -= 0.0002f;
        DrawGraphics(string.Empty + athlete.acceleration * 5 * 15000,
             "(x)*(" + athlete.velocity * 5 + ")/2",
             "(x^2)*(" + athlete.velocity * 5 + ")/500");
    }

    int counter = 0;
    /// <summary>
    /// Time accumulated and printed only while in state 1.
    /// </summary>
    private float tt;

    void Update()
    {
        if ((counter++) % 60 == 0)
        {
        }

        // Recomputed every frame from the athlete's current raw values, so each threshold check
        // below sees this frame's distance.
        float space = athlete.space * spaceRatio;
		float velo = athlete.velocity * velocityRatio;
		float acel = athlete.acceleration * AccelerationRatio;
        // The cast binds before the modulo, so whole metres wrap at 400; for example, 437.2 shows
        // as 37. The bracketed hex codes colour each line, and acceleration is printed
        // unformatted.
        panel.text = "[00ff00]S=" + (int) space % 400 + " m"
			+ "\n[0000ff]v=" + String.Format("{0:F2}", velo) + " m/s"
            + "\n[ff0000]a=" + acel + " m/s²";
        // The state blocks are separate ifs in ascending order. A block that advances the state
        // lets the next block run in the same frame: for example, 2 becomes 3, and the new
        // segment's end is set right away.
        if (AlexisState == 1 && AlexisTail != null)
        {
            print(tt += Time.deltaTime);
            AlexisTail.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
            // Zeroing space also resets the distance read here, and state 0 stops any further
            // trail updates.
            if (space > 35)
            {
                athlete.acceleration = 0;
                athlete.velocity = 0;
                athlete.space = 0;
                AlexisState = 0;
            }
        }
        if (AlexisState == 2 && AlexisTail1 != null)
        {
            LineRenderer t = AlexisTail1.GetComponent<LineRenderer>();
            t.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
            if (space > 10)
            {
                // The new segment starts at the runner's current position so it joins the previous
                // one.
                AlexisTail2 = new GameObject("AlexisTail");
                LineRenderer t2 = AlexisTail2.AddComponent<LineRenderer>();
                t2.SetWidth(0.5f, 0.5f);
                t2.material = AlexisTailMaterial;
                t2.material.color = new Color(0, 0, 1);
                t2.SetVertexCount(2);
                t2.SetPosition(0, Alexis.transform.position + new Vector3(0, 1, 0));
                t2.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
                AlexisState = 3;
                athlete.velocity = 0.1421f;
            }
        }
        if (AlexisState == 3 && AlexisTail2 != null)
        {
            LineRenderer t = AlexisTail2.GetComponent<LineRenderer>();
            t.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
            if (space > 25)
            {
                AlexisTail3 = new GameObject("AlexisTail");
                LineRenderer t3 = AlexisTail3.AddComponent<LineRenderer>();
                t3.SetWidth(0.5f, 0.5f);
                t3.material = AlexisTailMaterial;
                t3.material.color = new Color(1, 1, 0);
                t3.SetVertexCount(2);
                t3.SetPosition(0, Alexis.transform.position + new Vector3(0, 1, 0));
                t3.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
                AlexisState = 4;
                athlete.velocity = 0.06f;
            }
        }
        if (AlexisState == 4 && AlexisTail3 != null)
        {
            LineRenderer t = AlexisTail3.GetComponent<LineRenderer>();
            t.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
            // Ends the step 8 chain the same way state 1 ends.
            if (space > 35)
            {
                athlete.acceleration = 0;
                athlete.velocity = 0;
                athlete.space = 0;
                AlexisState = 0;
            }
        }
        // The step 9 chain keeps velocity and changes acceleration, so its middle segment shows
        // speeding up.
        if (AlexisState == 5 && AlexisTail1 != null)
        {
            LineRenderer t = AlexisTail1.GetComponent<LineRenderer>();
            t.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
            if (space > 10)
            {
                AlexisTail2 = new GameObject("AlexisTail");
                LineRenderer t2 = AlexisTail2.AddComponent<LineRenderer>();
                t2.SetWidth(0.5f, 0.5f);
                t2.material = AlexisTailMaterial;
                t2.material.color = new Color(0, 1, 0);
                t2.SetVertexCount(2);
                t2.SetPosition(0, Alexis.transform.position + new Vector3(0, 1, 0));
                t2.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
                AlexisState = 6;
                athlete.acceleration = 0.08f;
            }
        }
        if (AlexisState == 6 && AlexisTail2 != null)
        {
            LineRenderer t = AlexisTail2.GetComponent<LineRenderer>();
            t.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
            if (space > 25)
            {
                AlexisTail3 = new GameObject("AlexisTail");
                LineRenderer t3 = AlexisTail3.AddComponent<LineRenderer>();
                t3.SetWidth(0.5f, 0.5f);
                t3.material = AlexisTailMaterial;
                t3.material.color = new Color(0, 0, 1);
                t3.SetVertexCount(2);
                t3.SetPosition(0, Alexis.transform.position + new Vector3(0, 1, 0));
                t3.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
                AlexisState = 7;
                athlete.acceleration = 0;
            }
        }
        if (AlexisState == 7 && AlexisTail3 != null)
        {
            LineRenderer t = AlexisTail3.GetComponent<LineRenderer>();
            t.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
            // Logs velocity every frame while the athlete coasts after accelerating.
            print(athlete.velocity);
            if (space > 35)
            {
                athlete.acceleration = 0;
                athlete.velocity = 0;
                athlete.space = 0;
                AlexisState = 0;
            }
        }
        if (AlexisState == 8 && AlexisTail1 != null)
        {
            LineRenderer t = AlexisTail1.GetComponent<LineRenderer>();
            t.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
            // The step 10 chain switches earlier, at 17, and has only two segments.
            if (space > 17)
            {
                AlexisTail2 = new GameObject("AlexisTail");
                LineRenderer t2 = AlexisTail2.AddComponent<LineRenderer>();
                t2.SetWidth(0.5f, 0.5f);
                t2.material = AlexisTailMaterial;
                t2.material.color = new Color(0.65f, 1f, 0.65f);
                t2.SetVertexCount(2);
                t2.SetPosition(0, Alexis.transform.position + new Vector3(0, 1, 0));
                t2.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
                AlexisState = 9;
                athlete.acceleration = 0.08f;
            }
        }
        if (AlexisState == 9 && AlexisTail2 != null)
        {
            LineRenderer t = AlexisTail2.GetComponent<LineRenderer>();
            t.SetPosition(1, Alexis.transform.position + new Vector3(0, 1, 0));
            if (space > 35)
            {
                athlete.acceleration = 0;
                athlete.velocity = 0;
                athlete.space = 0;
                AlexisState = 0;
            }
        }
    }

    /// <summary>
    /// Clears existing plots and adds a fresh plotter to graphicPlane on each call. It then draws
    /// the three functions over x from -10 to 10 with materials 0, 1 and 2, so that array needs at
    /// least three entries. Time and Space axes are drawn last.
    /// </summary>
    public void DrawGraphics(string f1, string f2, string f3)
    {
		GraphicPloter.CleanAll ();
		GraphicPloter gp = graphicPlane.AddComponent<GraphicPloter>();
		gp.origin = new Vector2(-5, -5);
		gp.scale = new Vector2(10, 10);
		gp.width = 0.06f;

		gp.function = f1;
		gp.Draw(new Vector2(-10, 10), materials[0]);

		gp.function = f2;
		gp.Draw(new Vector2(-10, 10), materials[1]);

		gp.function = f3;
		gp.Draw(new Vector2(-10, 10), materials[2]);


		gp.markInterval = new float[] { 1, 1 };
		gp.markSize = 0.1f;
		gp.axisNames = new string[] { "Time", "Space" };
		gp.axisPivots = new UIWidget.Pivot[] { UIWidget.Pivot.BottomRight, UIWidget.Pivot.TopLeft };
		gp.DrawCoords(axisMaterial);
	}

	/// <summary>
	/// Creates a child of graphicHolder on the same layer and draws only axes, with a constant zero
	/// function.
	/// </summary>
	public void DrawCoords()
	{
		GameObject g = new GameObject("Graphic1");
		g.transform.parent = graphicHolder.transform;
		g.layer = graphicHolder.layer;

		GraphicPloter gp = g.AddComponent<GraphicPloter>();
		gp.function = "0";
		gp.DrawCoords(axisMaterial);
	}

    /// <summary>
    /// Runs only when started as a coroutine. It waits, then sets velocity and redraws with factor
    /// = newVelocity / 0.0872. For example, 0.1744 gives factor 2, which produces "0", "(8)" and
    /// "(x)*2".
    /// </summary>
    IEnumerator ChangeAthleteVelocityTo(float newVelocity, float timeToWait)
    {
        yield return new WaitForSeconds(timeToWait);
        athlete.velocity = newVelocity;
        float factor = newVelocity / 0.0872f;
        DrawGraphics("0", "(" + 4 * factor + ")", "(x)*" + factor);
    }
}
