/*
 * Drives the annotation tool through simulated mouse and keyboard input, then checks what the tool
 * leaves under the "LinesDrawn" object. Scene builds the lesson and prepares the note prefab.
 * Drag, Tap and Type feed input and advance frames, so each test is a run of input calls followed
 * by checks on strokes, notes, menus and mode. Strokes and Notes query LinesDrawn afresh each
 * time. Comparing a held reference with a fresh query tells a restored object from a replacement.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AnnotationTests
{
    // The lesson scene with the note prefab as an asset (out of the scene, under an inactive holder) carrying its scripts.
    internal static LessonScene Scene()
    {
        LessonScene s = LessonScene.Build();
        // The holder is inactive before the prefab moves under it, so the prefab is out of the
        // active scene and kept only as an asset.
        GameObject assets = new GameObject("Assets");
        assets.SetActive(false);
        GameObject prefab = s.KeyboardManager.prefabLabel;
        prefab.transform.parent = assets.transform;
        // Passing true includes inactive children, so the Label and TrashLabel parts get their
        // scripts even while they are hidden in the prefab.
        foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true))
        {
            if (t.name == "Label") t.gameObject.AddComponent<AnnotationLabel>();
            if (t.name == "TrashLabel") t.gameObject.AddComponent<AnnotationTrashBtn>();
        }
        s.Run(60);
        return s;
    }

    /// <summary>
    /// Presses at the first point and runs one frame, moves through each later point one frame
    /// apiece, then releases and runs one more frame. One point is a two-frame tap; Row's twelve
    /// points make thirteen frames.
    /// </summary>
    internal static void Drag(LessonScene s, params Vector3[] points)
    {
        UnityHost.SetMousePosition(points[0]);
        UnityHost.SetMouseButton(0, true);
        s.Run(1);
        foreach (Vector3 p in points.Skip(1)) { UnityHost.SetMousePosition(p); s.Run(1); }
        UnityHost.SetMouseButton(0, false);
        s.Run(1);
    }

    /// <summary>
    /// Twelve points 20 px apart at height y, from x = 400 to x = 620, so one drag draws a
    /// horizontal stroke about 220 px long.
    /// </summary>
    internal static Vector3[] Row(float y) { return Enumerable.Range(0, 12).Select(i => new Vector3(400 + 20 * i, y, 0)).ToArray(); }

    internal static void Tap(LessonScene s, Vector3 p) { Drag(s, p); }

    internal static void Type(LessonScene s, string text) { UnityHost.TypeText(text); s.Run(2); }

    /// <summary>
    /// Sends OnClick straight to the named menu item without using the pointer, and finds inactive
    /// items too. First throws when no item has that name.
    /// </summary>
    internal static void Menu(string name) { LessonScene.Find("AnnotationMenu").GetComponentsInChildren<Transform>(true).First(t => t.name == name).SendMessage("OnClick"); }

    /// <summary>
    /// Counts only active objects named "line", so a stroke the eraser has hidden drops out of this
    /// list while its GameObject remains.
    /// </summary>
    internal static List<AnnotationLineRenderer> Strokes() { return LessonScene.Find("LinesDrawn").GetComponentsInChildren<AnnotationLineRenderer>().Where(l => l.name == "line").ToList(); }

    /// <summary>
    /// Unlike Strokes, this includes inactive labels, so a note the eraser has hidden is still
    /// found here.
    /// </summary>
    internal static List<UILabel> Notes() { return LessonScene.Find("LinesDrawn").GetComponentsInChildren<UILabel>(true).ToList(); }

    static string Message() { return LessonScene.Find<UILabel>("HelpMessage").text; }

    static Vector3 GuiPoint(LessonScene s, string name) { return s.GuiCamera.WorldToScreenPoint(LessonScene.Find(name).transform.position); }

    // J8: a plane before the model, strokes in the chosen colour and size, undo, eraser, leave, reopen, trash.
    [Fact]
    public void FreehandAnnotation()
    {
        LessonScene s = Scene();
        LessonScene.Click("AnnotationBtn");
        s.Run(2);
        GameObject annotation = s.AnnotationManager.GetAnnotationGO();
        Assert.Equal("LinesDrawn", annotation.transform.parent.name);
        Transform center = annotation.GetComponent<SelectableObject>().GetCenter();
        // The plane's centre is expected at z = 1, facing the main camera within one degree.
        Assert.Equal(1f, center.position.z, 3);
        Assert.True(Vector3.Angle(center.forward, s.MainCamera.transform.position - center.position) < 1f);
        Assert.Same(annotation.GetComponent<SelectableObject>(), s.SelectManager.GetSelected());

        Menu("ColorBarRed");
        Menu("BiggerBtn");
        Assert.Equal(Color.red, LessonScene.Find<UISprite>("SizeColorPreview").color);
        Assert.Equal(new Vector2(0.03f, 0.05f), LessonScene.Find<UIStretch>("SizeColorPreview").relativeSize);
        Drag(s, Row(400));
        LineRenderer red = Strokes().Single().GetComponent<LineRenderer>();
        Assert.Equal(Color.red, red.sharedMaterial.color);
        Assert.Equal(0.015f, red.startWidth, 5);
        // The stroke's first point maps back to screen (400, 400) within half a pixel, and its
        // depth of 1 matches the plane's z.
        Assert.True(Vector3.Distance(new Vector3(400, 400, 1), s.MainCamera.WorldToScreenPoint(red.GetPosition(0))) < 0.5f);

        Menu("ColorBarGreen");
        Menu("SmallerBtn");
        Menu("SmallerBtn");
        Assert.Equal(Color.green, LessonScene.Find<UISprite>("SizeColorPreview").color);
        Assert.Equal(0.018f, LessonScene.Find<UIStretch>("SizeColorPreview").relativeSize.x, 5);
        Drag(s, Row(300));
        Assert.Equal(0.003f, Strokes()[1].GetComponent<LineRenderer>().startWidth, 5);
        Menu("UndoBtn");
        s.Run(1);
        // Undo removes the green stroke, so the red one is again the only active stroke.
        Assert.Same(red.gameObject, Strokes().Single().gameObject);

        Menu("EraserBtn");
        Assert.Equal(MessageStrings.GetMessage("ANOTATION_ERASER_HELP_MSG"), Message());
        // A vertical drag at x = 510 from y = 380 to 420 crosses the red row, which lies at y =
        // 400 and spans x 400 to 620.
        Drag(s, new Vector3(510, 380, 0), new Vector3(510, 420, 0));
        // The original red stroke goes inactive and two active red strokes remain in its place.
        Assert.False(red.gameObject.activeSelf);
        Assert.Equal(2, Strokes().Count);
        Assert.All(Strokes(), l => Assert.Equal(Color.red, l.GetComponent<LineRenderer>().sharedMaterial.color));
        Menu("UndoBtn");
        s.Run(1);
        Assert.Same(red.gameObject, Strokes().Single().gameObject);

        LessonScene.Click("AnnotationBtn");
        s.Run(2);
        Assert.Equal(ModeManager.Mode.Default, s.ModeManager.GetMode());
        Assert.True(annotation.activeInHierarchy);
        Assert.False(LessonScene.Find("AnnotationMenu").activeSelf);
        // A double click at (512, 384) reopens the existing annotation; LinesDrawn still has a
        // single child.
        s.DoubleClick(new Vector3(512, 384, 0));
        s.Run(60);
        Assert.Equal(ModeManager.Mode.Annotation, s.ModeManager.GetMode());
        Assert.Same(annotation, s.AnnotationManager.GetAnnotationGO());
        Assert.Equal(1, LessonScene.Find("LinesDrawn").transform.childCount);

        Menu("TrashBtn");
        s.Run(1);
        // Uses UnityEngine.Object equality, under which a destroyed object equals null;
        // Assert.Null would test the reference only.
        Assert.True(annotation == null);
        Assert.Equal(ModeManager.Mode.Default, s.ModeManager.GetMode());
    }

    // J9: a note is placed, typed (Shift+Enter a new line, Enter ends), dragged, reopened, deleted and brought back; Escape drops an empty one.
    [Fact]
    public void TextNotes()
    {
        LessonScene s = Scene();
        LessonScene.Click("TextBtn");
        s.Run(2);
        Assert.Equal(MessageStrings.GetMessage("KEYBOARD_HELP_MSG"), Message());
        Tap(s, new Vector3(450, 450, 0));
        UILabel note = Notes().Single();
        Assert.Same(s.AnnotationManager.GetAnnotationGO().transform, note.transform.parent.parent);
        Assert.Equal(Color.blue, note.color);
        // With Shift held, the newline is a line break and the text area stays open.
        UnityHost.SetKey(KeyCode.LeftShift, true);
        Type(s, "Hello\nWorld");
        UnityHost.SetKey(KeyCode.LeftShift, false);
        Assert.Contains("TextArea: Hello\nWorld", UnityHost.GuiDrawn);
        // Without Shift, the trailing Enter ends editing. The label keeps the text without the
        // final newline, and the GUI draws nothing.
        Type(s, "Hello\nWorld\n");
        Assert.Equal("Hello\nWorld", note.text);
        Assert.Empty(UnityHost.GuiDrawn);

        // A tap on empty space starts a second note. Escape drops it while it is empty, so the
        // first note stays the only one.
        Tap(s, new Vector3(600, 300, 0));
        UnityHost.SetKey(KeyCode.Escape, true);
        s.Run(2);
        UnityHost.SetKey(KeyCode.Escape, false);
        Assert.Same(note, Notes().Single());

        Vector3 at = s.MainCamera.WorldToScreenPoint(note.transform.position);
        // The press starts 10 px right of the anchor and moves −50 px in x overall. The note goes
        // from x = 450, where it was tapped, to x = 400.
        Drag(s, at + new Vector3(10, -8, 0), at + new Vector3(-20, -8, 0), at + new Vector3(-40, -8, 0));
        at = s.MainCamera.WorldToScreenPoint(note.transform.position);
        Assert.Equal(400f, at.x, 1);
        Tap(s, at + new Vector3(10, -8, 0));
        Assert.Contains("TextArea: Hello\nWorld", UnityHost.GuiDrawn);
        Type(s, "Hi\nthere\n");
        Assert.Equal("Hi\nthere", note.text);

        Menu("EraserBtn");
        s.Run(2);
        // The eraser hides the note rather than removing it, and Undo shows it again.
        Tap(s, at + new Vector3(5, 5, 0));
        Assert.False(note.gameObject.activeInHierarchy);
        Menu("UndoBtn");
        Assert.True(note.gameObject.activeInHierarchy);
    }

    // J8 rules: a press begun on the GUI draws nothing; Undo skips an erase that removed nothing; an annotation left empty is dropped, with or without a surface behind it.
    [Fact]
    public void DrawingRules()
    {
        LessonScene s = Scene();
        LessonScene.Click("AnnotationBtn");
        s.Run(2);
        // The press begins on UndoBtn and then runs along a row; the drag must leave no stroke.
        Drag(s, new[] { GuiPoint(s, "UndoBtn") }.Concat(Row(400)).ToArray());
        Assert.Empty(Strokes());
        Drag(s, Row(400));
        Menu("EraserBtn");
        // A tap at y = 200 misses the row at y = 400, so this erase removes nothing and Undo
        // removes the stroke itself.
        Tap(s, new Vector3(500, 200, 0));
        Menu("UndoBtn");
        s.Run(1);
        Assert.Empty(Strokes());
        LessonScene.Click("AnnotationBtn");
        s.Run(1);
        Assert.Equal(0, LessonScene.Find("LinesDrawn").transform.childCount);

        // With the lesson's models hidden, nothing lies behind the cursor, and the plane is
        // expected at distance 0.25.
        foreach (string name in new[] { "Celula", "Virus", "Luz" }) LessonScene.Find(name).SetActive(false);
        LessonScene.Click("AnnotationBtn");
        s.Run(2);
        Assert.Equal(0.25f, s.AnnotationManager.distance);
        LessonScene.Click("AnnotationBtn");
        s.Run(1);
        Assert.Equal(0, LessonScene.Find("LinesDrawn").transform.childCount);
    }

    // J9 rules: a click on the GUI or with the eraser on places no note; leaving the mode ends the note and drops it when empty.
    [Fact]
    public void NoteRules()
    {
        LessonScene s = Scene();
        LessonScene.Click("TextBtn");
        s.Run(2);
        Tap(s, GuiPoint(s, "UndoBtn"));
        Menu("EraserBtn");
        Tap(s, new Vector3(450, 450, 0));
        Assert.Empty(Notes());
        // The second EraserBtn click turns the eraser off, so the same tap now places a note.
        Menu("EraserBtn");
        Tap(s, new Vector3(450, 450, 0));
        Assert.Single(Notes());
        LessonScene.Click("TextBtn");
        s.Run(2);
        Assert.Equal(ModeManager.Mode.Default, s.ModeManager.GetMode());
        Assert.Empty(Notes());
    }
}
