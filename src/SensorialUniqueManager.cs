/*
 * Renames MainMenuBtn at start. When SistemaTegumentario or SistemaTegumentarioAlpha is selected,
 * it asks the select manager to show only that object; other selections do nothing here.
 */
using UnityEngine;

public class SensorialUniqueManager : UniqueLessonManager
{
    protected override void Initialize()
    {
        GameObject.Find("MainMenuBtn").name = "AnatomiaBtn";
    }

    public override void ObjectWasSelected(SelectableObject obj)
    {
        if (obj.gameObject.name == "SistemaTegumentario")
        {
            this.selectManager.ShowOnly(obj);
        }
        if (obj.gameObject.name == "SistemaTegumentarioAlpha")
        {
            this.selectManager.ShowOnly(obj);
        }
    }
}
