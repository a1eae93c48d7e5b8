/*
 * Caches Cerebro at start and fades it while Cerebelo, Medula or AmigdalaCerebral is selected; it
 * also renames MainMenuBtn to AnatomiaBtn.
 */
using UnityEngine;

public class NervosoUniqueManager : UniqueLessonManager
{
    private SelectableObject cerebro;

    protected override void Initialize()
    {
        GameObject.Find("MainMenuBtn").name = "AnatomiaBtn";
        foreach (SelectableObject s in GameObject.Find("SceneObjects").GetComponentsInChildren(typeof(SelectableObject), true))
        {
            if (s.gameObject.name == "Cerebro")
            {
                this.cerebro = s;
            }
        }
    }

    public override void ObjectWasSelected(SelectableObject obj)
    {
        // Every selection sets Cerebro's transparency one way or the other, so it never stays
        // faded after moving to another object.
        if (obj.gameObject.name == "Cerebelo" || obj.gameObject.name == "Medula" || obj.gameObject.name == "AmigdalaCerebral")
        {
            this.cerebro.SetTransparent(true);
        }
        else
        {
            this.cerebro.SetTransparent(false);
        }
    }
}
