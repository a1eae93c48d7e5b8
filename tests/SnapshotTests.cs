/*
 * Exercises the snapshot feature through the lesson UI, clicking buttons and running the scene for
 * a number of steps between actions. Both tests get their scene from AnnotationTests.Scene and
 * check results through the popup list's items and selection, the help label's text and the files
 * in the snapshot folder. The first test builds up scene state, saves it, changes that state and
 * loads the file back to compare against recorded values. The second test writes placeholder files
 * directly to check paging, filtering by topic name and empty-list behaviour.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SnapshotTests
{
    /// <summary>
    /// Text of the help label, through which save, load and delete report their outcome.
    /// </summary>
    static string Message() { return LessonScene.Find<UILabel>("HelpMessage").text; }

    /// <summary>
    /// Folder under the persistent data path where snapshot files are written and where the second
    /// test places its own files.
    /// </summary>
    static string Folder() { return Path.Combine(UnityHost.PersistentDataPath, "Exemplo"); }

    // J10: a snapshot is saved, listed, loaded back over a changed scene, and deleted.
    [Fact]
    public void SaveLoadAndDeleteSnapshot()
    {
        LessonScene s = AnnotationTests.Scene();
        SelectableObject cell = LessonScene.Find<SelectableObject>("Celula"), nucleus = LessonScene.Find<SelectableObject>("Nucleo"), virus = LessonScene.Find<SelectableObject>("Virus");
        LessonScene.Click("NextTopicBtn");
        LessonScene.Click("AnnotationBtn");
        s.Run(2);
        AnnotationTests.Drag(s, AnnotationTests.Row(400));
        AnnotationTests.Menu("ColorBarGreen");
        AnnotationTests.Drag(s, AnnotationTests.Row(300));
        AnnotationTests.Menu("EraserBtn");
        AnnotationTests.Drag(s, new Vector3(510, 380, 0), new Vector3(510, 420, 0));
        LessonScene.Click("TextBtn");
        s.Run(2);
        AnnotationTests.Tap(s, new Vector3(450, 450, 0));
        AnnotationTests.Type(s, "Nota\n");
        AnnotationTests.Tap(s, new Vector3(600, 250, 0));
        AnnotationTests.Type(s, "Apagada\n");
        AnnotationTests.Menu("EraserBtn");
        s.Run(2);
        // With the eraser active, taps five pixels off the screen position of the second note,
        // which removes the Apagada note so only Nota is expected after loading.
        AnnotationTests.Tap(s, s.MainCamera.WorldToScreenPoint(AnnotationTests.Notes()[1].transform.position) + new Vector3(5, 5, 0));
        LessonScene.Click("TextBtn");
        s.Run(2);
        s.SelectManager.HighlightMultiple(nucleus, "red");
        cell.SetTransparent(true);
        cell.ShowDetail(true);
        s.SelectManager.Hide(virus);
        s.SelectManager.Select(cell);
        s.Run(100);
        // Camera position, target position, distance and topic step are recorded before saving so
        // the load can be checked against them.
        Vector3 camera = s.MainCamera.transform.position, target = s.CameraHover.GetTarget().transform.position;
        float distance = s.CameraHover.distance;
        int step = s.TopicManager.step;

        LessonScene.Click("CaptureBtn");
        s.Run(1);
        UIPopupList list = LessonScene.Find<UIPopupList>("FilesList");
        Assert.Equal(new[] { MessageStrings.GetMessage("NO_FILES_YET") }, list.items);
        LessonScene.Click("SaveFileBtn");
        // Single also fails the test unless the save left exactly one file in the folder.
        string file = Directory.GetFiles(Folder()).Single();
        // Rebuilds the listed date from the file name, e.g. Celula_SavedState_08.01.24 -- 10;00;00
        // becomes 08/01/24 -- 10:00:00.
        string date = Path.GetFileNameWithoutExtension(file).Replace("Celula_SavedState_", "").Replace(';', ':').Replace('.', '/');
        Assert.Equal(MessageStrings.GetMessage("SAVED_STATE_NO_DATE") + date, Message());
        Assert.Equal(ModeManager.Mode.Default, s.ModeManager.GetMode());

        // Each saved property is changed here, and the topic is advanced, so every assertion after
        // the load shows a restored value.
        s.SelectManager.UnhighlightAll();
        cell.SetTransparent(false);
        cell.ShowDetail(false);
        s.SelectManager.Select(virus);
        LessonScene.Click("NextTopicBtn");
        s.Run(100);
        LessonScene.Click("CaptureBtn");
        s.Run(1);
        Assert.Equal(new[] { date }, list.items);
        LessonScene.Click("LoadFileBtn");
        s.Run(1);
        Assert.Equal(MessageStrings.GetMessage("LOADED_STATE_NO_DATE") + date, Message());
        Assert.Equal(camera, s.MainCamera.transform.position);
        Assert.Equal(target, s.CameraHover.GetTarget().transform.position);
        Assert.Equal(distance, s.CameraHover.distance);
        Assert.Same(cell, s.SelectManager.GetSelected());
        Assert.True(nucleus.IsHighlighted());
        Assert.Equal("red", nucleus.GetLastHighlightColor());
        Assert.True(cell.IsTransparent() && cell.IsShowingDetail());
        Assert.False(virus.gameObject.activeSelf);
        Assert.Equal(step, s.TopicManager.step);
        // Only one green stroke and two blue strokes are expected back after drawing at rows 400
        // and 300 and then dragging the eraser across row 400.
        Assert.Equal(new[] { Color.green, Color.blue, Color.blue }, AnnotationTests.Strokes().Select(l => l.material.color));
        Assert.Equal("Nota", AnnotationTests.Notes().Single().text);

        LessonScene.Click("CaptureBtn");
        s.Run(1);
        LessonScene.Click("TrashFileBtn");
        Assert.Equal(MessageStrings.GetMessage("DELETED_STATE"), Message());
        Assert.False(File.Exists(file));
        Assert.Equal(new[] { MessageStrings.GetMessage("NO_FILES_YET") }, list.items);
    }

    // J10 rules: six dates to a page, newest first, with next/previous entries; other topics' files are not listed; an empty list loads and deletes nothing.
    [Fact]
    public void ListPagesAndEmptyList()
    {
        LessonScene s = AnnotationTests.Scene();
        LessonScene.Click("CaptureBtn");
        s.Run(1);
        UIPopupList list = LessonScene.Find<UIPopupList>("FilesList");
        LessonScene.Click("LoadFileBtn");
        Assert.Equal(MessageStrings.GetMessage("NO_FILES_YET"), Message());
        LessonScene.Click("TrashFileBtn");
        Assert.Equal(MessageStrings.GetMessage("NO_FILES_YET"), Message());

        // Eight files for days 01 to 08 give more dates than one page of six holds.
        for (int day = 1; day <= 8; day++) File.WriteAllText(Path.Combine(Folder(), "Celula_SavedState_0" + day + ".01.24 -- 10;00;00.xml"), "");
        // This file carries another prefix and the latest day, so the 08 selection below shows it
        // was left out.
        File.WriteAllText(Path.Combine(Folder(), "Outro_SavedState_09.01.24 -- 10;00;00.xml"), "");
        LessonScene.Click("CaptureBtn");
        s.Run(1);
        LessonScene.Click("CaptureBtn");
        s.Run(1);
        string next = MessageStrings.GetMessage("FILE_LIST_NEXT"), prev = MessageStrings.GetMessage("FILE_LIST_PREV");
        // The first page holds the next entry followed by days 03 to 08, and the latest date is
        // selected.
        Assert.Equal(new[] { next }.Concat(Enumerable.Range(3, 6).Select(d => "0" + d + "/01/24 -- 10:00:00")), list.items);
        Assert.Equal("08/01/24 -- 10:00:00", list.selection);
        list.selection = next;
        // Selecting the next entry switches to the remaining two dates followed by the previous
        // entry.
        Assert.Equal(new[] { "01/01/24 -- 10:00:00", "02/01/24 -- 10:00:00", prev }, list.items);
        Assert.Equal("02/01/24 -- 10:00:00", list.selection);
        list.selection = prev;
        // Going back shows the first page again: the next entry plus six dates.
        Assert.Equal(7, list.items.Count);
        s.CheckNoExceptions();
    }
}
