/*
 * Drives a built lesson scene through simulated clicks and elapsed time, then asserts on the
 * menus, selection, highlights, camera and sprites that result. LessonScene.Build creates the
 * scene, optionally with a RecordingLesson that logs every callback the lesson manager receives,
 * so a test can check which steps, objects and actions were reported and in what order. The static
 * helpers look up scene objects by name and read back label text, sprite names and outline
 * colours. Press clicks a named button and then advances simulated time so that tweens and camera
 * moves have run before the assertions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Lesson manager that records each callback as a string in Heard, in the order received, instead
/// of acting on it.
/// </summary>
public class RecordingLesson : UniqueLessonManager
{
    public List<string> Heard = new List<string>();
    /// <summary>
    /// Entries take the form "step L.P.S", which TopicStepsRunTheirActions strips back to "L.P.S"
    /// with Substring(5).
    /// </summary>
    public override void StepWasSelected(int lesson, int part, int step) { Heard.Add("step " + lesson + "." + part + "." + step); }
    /// <summary>
    /// A null object is logged as "object null" instead of being dereferenced.
    /// </summary>
    public override void ObjectWasSelected(SelectableObject obj) { Heard.Add("object " + (obj == null ? "null" : obj.name)); }
    public override void ExecuteUniqueAction(string name) { Heard.Add("action " + name); }
}

public class LessonSceneTests
{
    static SelectableObject Sel(string name) { return LessonScene.Find<SelectableObject>(name); }
    /// <summary>
    /// Searches inactive children too, and First throws if no label under the row has that name.
    /// </summary>
    static string Text(Transform row, string label) { return row.GetComponentsInChildren<UILabel>(true).First(l => l.name == label).text; }
    static string Sprite(string name) { return LessonScene.Find<UISprite>(name).spriteName; }
    /// <summary>
    /// Reads the colour from the material of the object's "Highlight" child renderer, which is
    /// where these tests expect the highlight colour to be set.
    /// </summary>
    static Color Outline(string name) { return Sel(name).transform.Find("Highlight").GetComponent<Renderer>().material.GetColor("_OutlineColor"); }

    /// <summary>
    /// The default 0.6 s of simulated time follows the click so that its effects can be asserted;
    /// callers pass 0.1 s where a shorter wait is enough.
    /// </summary>
    static void Press(LessonScene s, string button, float seconds = 0.6f)
    {
        LessonScene.Click(button);
        s.RunSeconds(seconds);
    }

    [Fact] // J3: Next/Prev roll over parts and lessons, stop at the ends, run defaultActions then actions, open the menu at the step
    public void TopicStepsRunTheirActions()
    {
        LessonScene s = LessonScene.Build<RecordingLesson>();
        // The cast holds because Build<RecordingLesson> installed that type as the scene's lesson.
        List<string> heard = ((RecordingLesson)s.Lesson).Heard;
        Press(s, "NextTopicBtn");
        Assert.True(LessonScene.Find("LessonMenu").activeSelf);
        // The first press opens the lesson menu, and the row path
        // lesson000/Parts/part000/Steps/step000 shows the first step's description.
        Assert.Equal("A célula é a menor unidade viva.", Text(LessonScene.Find("lesson000").transform.Find("Parts/part000/Steps/step000"), "Description"));
        Press(s, "NextTopicBtn");
        Assert.Same(Sel("Nucleo"), s.SelectManager.GetSelected());
        Assert.True(Sel("Nucleo").IsHighlighted());
        Assert.Equal(Color.blue, Outline("Nucleo"));
        Press(s, "NextTopicBtn");
        Assert.False(Sel("Nucleo").IsHighlighted());
        Assert.Equal(Color.red, Outline("Mitocondria"));
        Assert.Contains("action MostrarEnergia", heard);
        Press(s, "NextTopicBtn");
        Assert.False(Sel("Virus").gameObject.activeSelf);
        Assert.False(Sel("Luz").gameObject.activeSelf);
        Assert.True(Sel("Celula").gameObject.activeSelf);
        Press(s, "NextTopicBtn");
        Assert.True(Sel("Virus").gameObject.activeSelf);
        Assert.False(Sel("Mitocondria").gameObject.activeSelf);
        Press(s, "NextTopicBtn");
        Assert.True(Sel("Mitocondria").gameObject.activeSelf);
        Assert.Equal(Color.green, Outline("Nucleo"));
        // A camera within 0.01 of PontoDeVista means the step's camera move finished within the
        // 0.6 s that follow the press.
        Assert.True(Vector3.Distance(LessonScene.Find("PontoDeVista").transform.position, s.MainCamera.transform.position) < 0.01f);
        // These four presses take the topic from 1.0.0, the sixth step, to the last step 1.1.1,
        // where the fourth press re-selects 1.1.1.
        for (int i = 0; i < 4; i++) Press(s, "NextTopicBtn");
        Assert.Same(Sel("Celula"), s.SelectManager.GetSelected());
        // The five Prev presses walk back through 1.1.0, 1.0.1, 1.0.0, 0.1.1 and 0.1.0.
        for (int i = 0; i < 5; i++) Press(s, "PrevTopicBtn", 0.1f);
        Assert.True(Sel("Mitocondria").gameObject.activeSelf); // 0/1/1 hid it; ShowOnly Celula shows the cell's children
        for (int i = 0; i < 5; i++) Press(s, "PrevTopicBtn", 0.1f);
        string[] expected = { "0.0.0", "0.0.1", "0.0.2", "0.1.0", "0.1.1", "1.0.0", "1.0.1", "1.1.0", "1.1.1", "1.1.1",
            "1.1.0", "1.0.1", "1.0.0", "0.1.1", "0.1.0", "0.0.2", "0.0.1", "0.0.0", "0.0.0", "0.0.0" };
        // Worked sequence: the ten Next presses give nine distinct steps (lesson 0 has parts of 3
        // and 2 steps, lesson 1 has two parts of 2) and then a repeated 1.1.1. The ten Prev
        // presses walk back eight steps to 0.0.0 and report 0.0.0 twice more, so both ends
        // re-select the step instead of wrapping.
        Assert.Equal(expected, heard.Where(h => h.StartsWith("step")).Select(h => h.Substring(5)).ToArray());
    }

    [Fact] // J4: the lesson menu holds the topic's rows; a part row opens it, a step row selects the step; one menu at a time
    public void LessonMenuRowsOpenPartsAndSelectSteps()
    {
        LessonScene s = LessonScene.Build();
        Assert.False(LessonScene.Find("LessonMenu").activeSelf);
        Press(s, "LessonBtn");
        // The pressed menu button shows its Down sprite and goes back to Up when another menu
        // opens.
        Assert.Equal("LessonBtnDown", Sprite("LessonBtn"));
        Press(s, "ObjectsBtn");
        Assert.False(LessonScene.Find("LessonMenu").activeSelf);
        Assert.True(LessonScene.Find("ObjectsMenu").activeSelf);
        Assert.Equal("LessonBtnUp", Sprite("LessonBtn"));
        Press(s, "LessonBtn");
        Assert.False(LessonScene.Find("ObjectsMenu").activeSelf);
        Transform lesson0 = LessonScene.Find("lesson000").transform, lesson1 = LessonScene.Find("lesson001").transform;
        Assert.Equal("Movimento", Text(lesson1, "LessonTitle"));
        Transform part = lesson0.Find("Parts/part001"), step = part.Find("Steps/step001");
        Assert.Equal("Organelas", Text(part, "PartTitle"));
        Assert.Equal("O vírus", Text(step, "StepTitle"));
        // Distance from the part row to the next lesson row before expanding; once the part opens,
        // the next lesson must sit more than 0.1 further down to make room for the steps.
        float gap = part.position.y - lesson1.position.y;
        part.Find("PartBackground").SendMessage("OnClick");
        s.RunSeconds(1f);
        // A tweenFactor of 1 means the Steps container's scale tween has reached its end.
        Assert.Equal(1f, part.Find("Steps").GetComponent<TweenScale>().tweenFactor);
        Assert.Equal("SideMenuExpandedItem", part.Find("PartBackground").GetComponent<UISprite>().spriteName);
        Assert.True(part.position.y - lesson1.position.y > gap + 0.1f);
        step.Find("StepBackground").SendMessage("OnClick");
        s.RunSeconds(1f);
        Assert.Equal(new[] { 0, 1, 1 }, new[] { s.TopicManager.lesson, s.TopicManager.part, s.TopicManager.step });
        Assert.Equal("O vírus volta à cena.", Text(step, "Description"));
        Assert.False(Sel("Mitocondria").gameObject.activeSelf);
    }

    [Fact] // J5: the objects menu lists the menu's objects, parents first, siblings by hierarchyOrder, indented by depth; a row click selects it
    public void ObjectsMenuListsTheHierarchyAndSelects()
    {
        // The builder adds the default objects, then gives Mitocondria hierarchyOrder 1 and Nucleo
        // 2, so Mitocondria sorts before Nucleo among the siblings.
        LessonScene s = LessonScene.Build(so =>
        {
            LessonScene.AddDefaultObjects(so);
            so.transform.Find("Celula/Nucleo").GetComponent<SelectableObject>().hierarchyOrder = 2;
            so.transform.Find("Celula/Mitocondria").GetComponent<SelectableObject>().hierarchyOrder = 1;
        });
        Press(s, "ObjectsBtn");
        // Only transforms carrying a SidePanelStepAdjuster count as menu rows.
        Transform[] rows = LessonScene.Find("ObjectsMenu").GetComponentsInChildren<Transform>().Where(t => t.GetComponent<SidePanelStepAdjuster>() != null).ToArray();
        // Row names carry a four-digit running index ahead of the object name.
        Assert.Equal(new[] { "0000Celula", "0001Mitocondria", "0002Nucleo", "0003Nucleolo", "0004Virus" }, rows.Select(r => r.name).ToArray());
        // Titles are indented three spaces per depth level: Celula at depth 0, its children at 1,
        // and Nucleolo under Nucleo at 2.
        Assert.Equal(new[] { "Célula", "   Mitocôndria", "   Núcleo", "      Nucléolo", "Vírus" }, rows.Select(r => Text(r, "StepTitle")).ToArray());
        // The sprite suffix tracks depth: none at depth 0, Secondary at 1, Terceary at 2.
        Assert.Equal(new[] { "SideMenuExpandedItem", "SideMenuHiddenItemSecondary", "SideMenuExpandedItemSecondary", "SideMenuHiddenItemTerceary", "SideMenuHiddenItem" },
            rows.Select(r => r.Find("StepBackground").GetComponent<UISprite>().spriteName).ToArray());
        // Each row sits lower on screen than the row before it.
        for (int i = 1; i < rows.Length; i++) Assert.True(rows[i].position.y < rows[i - 1].position.y);
        // rows[3] is the Nucleolo row.
        rows[3].Find("StepBackground").SendMessage("OnClick");
        s.Run(1);
        Assert.Same(Sel("Nucleolo"), s.SelectManager.GetSelected());
        Assert.Equal("Nucléolo", LessonScene.Find<UILabel>("SelectedObjectTitle").text);
    }

    [Fact] // J6: a mouse double click selects the object, names it, glides the camera, tells the lesson; Btn1..Btn4 run its utilities
    public void DoubleClickSelectsAndTheBarRunsUtilities()
    {
        LessonScene s = LessonScene.Build<RecordingLesson>();
        // Screen point of a world position on the cell; both clicks use it.
        Vector3 point = s.MainCamera.WorldToScreenPoint(new Vector3(-0.3f, -0.3f, 0.5f));
        s.ClickAt(point);
        // A single click selects nothing; only the second click at the same point completes the
        // double click.
        Assert.Null(s.SelectManager.GetSelected());
        s.ClickAt(point);
        Assert.Same(Sel("Celula"), s.SelectManager.GetSelected());
        // The lesson is told of the selection at once, before any time passes.
        Assert.Equal("object Celula", ((RecordingLesson)s.Lesson).Heard.Last());
        s.RunSeconds(1f);
        Assert.Equal("Célula", LessonScene.Find<UILabel>("SelectedObjectTitle").text);
        Assert.True(LessonScene.Find("SelectedObjectTitleArea").activeSelf);
        Assert.True(Vector3.Distance(new Vector3(0f, 0f, 1f), s.MainCamera.transform.position) < 0.01f);
        // Idle bar for Celula: three utility buttons Up with their Off images, and Btn4 blank with
        // its collider disabled, so the cell offers three utilities.
        Assert.Equal(new[] { "ButtonBarLeftUp", "ButtonBarMiddleUp", "ButtonBarRightUp", "TransparentSquare", "SOHighlightOff", "SOAlphaOff", "SOSliceOff" },
            new[] { "Btn1", "Btn2", "Btn3", "Btn4", "Img1", "Img2", "Img3" }.Select(Sprite).ToArray());
        Assert.False(LessonScene.Find("Btn4").GetComponent<Collider>().enabled);
        Press(s, "Btn2", 0.1f);
        // Btn2 toggles transparency: alpha drops to 0.3 here and returns to 1 on the second press.
        Assert.Equal(0.3f, Sel("Celula").GetComponent<Renderer>().sharedMaterial.color.a, 3);
        Press(s, "Btn3", 0.1f);
        // Btn3 shows the Corte object and hides the cell's own renderer.
        Assert.True(LessonScene.Find("Corte").activeSelf);
        Assert.False(Sel("Celula").GetComponent<Renderer>().enabled);
        Press(s, "Btn1", 0.1f);
        Assert.True(Sel("Celula").IsHighlighted());
        Assert.Equal(new[] { "ButtonBarLeftDown", "ButtonBarMiddleDown", "ButtonBarRightDown", "SOAlphaOn" }, new[] { "Btn1", "Btn2", "Btn3", "Img2" }.Select(Sprite).ToArray());
        Press(s, "Btn2", 0.1f);
        Assert.Equal(1f, Sel("Celula").GetComponent<Renderer>().sharedMaterial.color.a);
    }

    [Fact] // J6 rules: a hitbox counts for its owner; a click over the GUI selects nothing; a slow second click restarts the wait
    public void ClicksThatSelectAndClicksThatDoNot()
    {
        LessonScene s = LessonScene.Build();
        // Clicking the VirusCauda child selects Virus, its owner.
        s.DoubleClick(s.ScreenPointOf(LessonScene.Find("VirusCauda")));
        Assert.Same(Sel("Virus"), s.SelectManager.GetSelected());
        // A fresh scene resets the selection and any pending click.
        s = LessonScene.Build();
        Vector3 virus = s.ScreenPointOf(LessonScene.Find("Virus"));
        GameObject zoom = LessonScene.Find("ZoomSlider");
        // Moves the ZoomSlider GUI element onto the virus's screen point, converting through the
        // GUI camera at depth 1.
        zoom.transform.position = s.GuiCamera.ScreenToWorldPoint(new Vector3(virus.x, virus.y, 1f));
        s.DoubleClick(virus);
        Assert.Null(s.SelectManager.GetSelected());
        zoom.SetActive(false);
        // The 0.6 s gap between these two clicks is too long for a double click, so the second
        // click only starts a new wait and the immediate third click completes the pair.
        s.ClickAt(virus);
        s.RunSeconds(0.6f);
        s.ClickAt(virus);
        Assert.Null(s.SelectManager.GetSelected());
        s.ClickAt(virus);
        Assert.Same(Sel("Virus"), s.SelectManager.GetSelected());
    }

    [Fact] // J7: in highlight mode each click toggles the object's highlight in the chosen colour; colour buttons move the indicator
    public void HighlightModeTogglesInTheChosenColour()
    {
        LessonScene s = LessonScene.Build(so =>
        {
            LessonScene.AddDefaultObjects(so);
            SelectableObject v = so.transform.Find("Virus").GetComponent<SelectableObject>();
            // Highlight toggling must cope with a highlights list that holds an extra Highlight
            // entry and a null slot.
            v.highlights.AddRange(new[] { v.transform.Find("Highlight").gameObject, null }); // a list with an empty slot
        });
        Press(s, "HighlightBtn", 0.1f);
        Assert.True(LessonScene.Find("HighlightMenu").activeSelf);
        Assert.Equal("HighlightBtnDown", Sprite("HighlightBtn"));
        Press(s, "ColorBarRed", 0.1f);
        Transform indicator = LessonScene.Find("SelectedColor").transform;
        Vector3 redSlot = indicator.position;
        Assert.Equal(Color.red, indicator.GetComponent<UISprite>().color);
        Vector3 virus = s.ScreenPointOf(LessonScene.Find("Virus"));
        s.ClickAt(virus);
        Assert.True(Sel("Virus").IsHighlighted());
        Assert.Equal(Color.red, Outline("Virus"));
        // Clicks in highlight mode toggle the highlight without selecting the object.
        Assert.Null(s.SelectManager.GetSelected());
        s.ClickAt(virus);
        Assert.False(Sel("Virus").IsHighlighted());
        Press(s, "ColorBarBlue", 0.1f);
        // Choosing blue moves the indicator to the left of where it sat for red.
        Assert.True(indicator.position.x < redSlot.x);
        s.ClickAt(virus);
        Assert.Equal(Color.blue, Outline("Virus"));
        Press(s, "HighlightBtn", 0.1f);
        Assert.False(LessonScene.Find("HighlightMenu").activeSelf);
        // Closing the highlight menu returns the mode manager to Default.
        Assert.Equal(ModeManager.Mode.Default, s.ModeManager.GetMode());
    }
}
