/*
 * Shows one object per lesson step from a fixed array and colours chosen highlight objects. Each
 * step change first switches off every item and clears every highlight, then switches on and
 * selects the item for the (lesson, part, step) triple, sometimes adding highlights, starting an
 * animation or pressing play. Selecting one of the items from elsewhere hides all the other items.
 */
using UnityEngine;


public class CartografiaUniqueManager : UniqueLessonManager
{

    /// <summary>
    /// Indices 0 to 7 are used by StepWasSelected, and each entry needs a SelectableObject
    /// component; a shorter array throws IndexOutOfRangeException once a step needing a missing
    /// index is chosen.
    /// </summary>
    public GameObject[] items;
    /// <summary>
    /// Indices 0 to 5 are used, and all entries are cleared on every step change.
    /// </summary>
    public SelectableObject[] highlights;

    protected override void Initialize()
    {
        // The scene must hold an active object with this name, or Find returns null and setting
        // the name throws; afterwards Find can only locate it under the new name.
        GameObject.Find("MainMenuBtn").name = "GeoMainBtn";
        selectManager.Select(items[0].GetComponent<SelectableObject>());

    }


    public override void StepWasSelected(int lesson, int part, int step)
    {
        print("lesson " + lesson + " part " + part + " step " + step);
        // Everything is reset first so each branch only has to switch on what it needs; a triple
        // matching no branch leaves every item hidden.
        foreach (GameObject item in items)
        {
            item.SetActive(false);
        }

        foreach (SelectableObject item in highlights)
        {
            item.Highlight(false, string.Empty);
        }

        // Part 0 of lesson 0 ignores step, so any step there shows item 0 with the same three
        // highlights.
        if (lesson == 0 && part == 0)
        {
            items[0].SetActive(true);
            selectManager.Select(items[0].GetComponent<SelectableObject>());
            highlights[0].Highlight(true, "lightBlue");
            highlights[1].Highlight(true, "red");
            highlights[2].Highlight(true, "green");

        }
        else if (lesson == 0 && part == 1 && step == 0)
        {
            items[1].SetActive(true);
            selectManager.Select(items[1].GetComponent<SelectableObject>());

        }
        else if (lesson == 0 && part == 1 && step == 1)
        {
            items[2].SetActive(true);
            selectManager.Select(items[2].GetComponent<SelectableObject>());

        }
        else if (lesson == 0 && part == 1 && step == 2)
        {
            items[2].SetActive(true);
            selectManager.Select(items[2].GetComponent<SelectableObject>());
            highlights[3].Highlight(true, "blue");
            highlights[4].Highlight(true, "red");
            highlights[5].Highlight(true, "green");
        }
        else if (lesson == 0 && part == 1 && step == 3)
        {
            items[3].SetActive(true);
            selectManager.Select(items[3].GetComponent<SelectableObject>());
            animationManager.PlayBtn();
        }
        else if (lesson == 0 && part == 1 && step == 4)
        {
            items[4].SetActive(true);
            selectManager.Select(items[4].GetComponent<SelectableObject>());
            animationManager.PlayBtn();
        }
        else if (lesson == 0 && part == 1 && step == 5)
        {
            items[5].SetActive(true);
            selectManager.Select(items[5].GetComponent<SelectableObject>());
            animationManager.PlayBtn();
        }
        else if (lesson == 1 && part == 0)
        {
            items[6].SetActive(true);
            selectManager.Select(items[6].GetComponent<SelectableObject>());
            // The speed is set before Play so playback starts at 0.5.
            items[6].GetComponent<AnimatorControl>().SetAnimationVelocity(0.5f);
            items[6].GetComponent<AnimatorControl>().Play();
        }
        else if (lesson == 1 && part == 1)
        {
            items[7].SetActive(true);
            selectManager.Select(items[7].GetComponent<SelectableObject>());
        }
    }

    /// <summary>
    /// Finds the first item whose SelectableObject is obj and hides every other item, leaving the
    /// match as it was; if obj belongs to no item, nothing changes.
    /// </summary>
    public override void ObjectWasSelected(SelectableObject obj)
    {
        foreach (GameObject item in items)
        {
            if (item.GetComponent<SelectableObject>() == obj)
            {
                foreach (GameObject it in items)
                {
                    if (it != item)
                    {
                        it.gameObject.SetActive(false);
                    }
                }
                break;
            }
        }
    }

}
