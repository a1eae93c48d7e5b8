/*
 * Highlights parts of the Excretor scene step by step. Each step selection first clears every
 * highlight and hides detail on highlights[0], then at most one branch focuses and colours the
 * entries that step needs. The highlights array is filled outside this code and must hold at least
 * four entries, because step 1 of part 0 indexes up to highlights[3].
 */
using UnityEngine;

public class ExcretorUniqueManager : UniqueLessonManager
{
    // I used an array because the highlights are in order...
    public SelectableObject[] highlights;

    protected override void Initialize() {
        GameObject.Find("MainMenuBtn").name = "AnatomiaBtn";
    }

    public override void StepWasSelected(int lesson, int part, int step)
    {
        Debug.Log("Lesson: " + lesson + "; Part: " + part + "; Step: " + step);
        // Because everything is cleared first, a step never keeps colours from the previous one. A
        // step with no branch, such as lesson 0 part 0 step 0, ends with nothing highlighted.
        foreach (SelectableObject highlight in this.highlights)
        {
            highlight.Highlight(false, string.Empty);
        }
        highlights[0].ShowDetail(false);

        if (lesson == 0 && part == 0 && step == 1)
        {
            // Step 1 of part 0 shows all four at once, each in its own colour, without focusing
            // any.
            highlights[0].Highlight(true, "blue");
            highlights[1].Highlight(true, "red");
            highlights[2].Highlight(true, "green");
            highlights[3].Highlight(true, "purple");
        }
        else if (lesson == 0 && part == 0 && step == 2)
        {
            this.selectManager.Focus(highlights[0]);
            highlights[0].ShowDetail(true);
        }
        else if (lesson == 0 && part == 1 && step == 0)
        {
            this.selectManager.Focus(highlights[0]);
            highlights[0].Highlight(true, "blue");
            highlights[0].ShowDetail(true);
        }
        else if (lesson == 0 && part == 1 && step == 1)
        {
            this.selectManager.Focus(highlights[0]);
            highlights[0].Highlight(true, "blue");
            highlights[0].ShowDetail(true);
        }
        else if (lesson == 0 && part == 1 && step == 2)
        {
            this.selectManager.Focus(this.highlights[2]);
            highlights[2].Highlight(true, "green");
        }
        else if (lesson == 0 && part == 1 && step == 3)
        {
            this.selectManager.Focus(highlights[1]);
            highlights[1].Highlight(true, "red");
        }
        else if (lesson == 0 && part == 1 && step == 4)
        {
            this.selectManager.Focus(highlights[1]);
            highlights[1].Highlight(true, "red");
        }
    }
}
