/*
 * At start, renames MainMenuBtn to AnatomiaBtn and hides the DetailPele object through the select
 * manager.
 */
using UnityEngine;

public class TegumentarUniqueManager : UniqueLessonManager
{
    protected override void Initialize()
    {
        GameObject.Find("MainMenuBtn").name = "AnatomiaBtn";
        this.selectManager.Hide(GameObject.Find("DetailPele").GetComponent<SelectableObject>());
    }
}
