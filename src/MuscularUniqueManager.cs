/*
 * Makes the muscular and skeletal systems see-through while an inner system is selected.
 * Initialize caches Sistema_Muscular, Sistema_Esqueletico and IntestinoGrosso by name and opens
 * the intestine's detail view. Selecting Sistema_Circulatorio or SistemaDigestorio fades both
 * outer systems and starts that system's animation, and any other selection makes them opaque
 * again. ExecuteUniqueAction switches the intestine between its cut and whole views by action
 * name.
 */
using UnityEngine;

public class MuscularUniqueManager : UniqueLessonManager
{
    private SelectableObject muscular;
    private SelectableObject esqueletico;
    private SelectableObject intestinoGrosso;

    protected override void Initialize()
    {
        GameObject.Find("MainMenuBtn").name = "AnatomiaBtn";
        // With includeInactive true, matching objects are found even when inactive. If a name
        // appears twice the last match wins, and a name that is absent leaves its field null.
        foreach (SelectableObject s in GameObject.Find("SceneObjects").GetComponentsInChildren(typeof(SelectableObject), true))
        {
            if (s.gameObject.name == "Sistema_Muscular")
            {
                muscular = s;
            }
            if (s.gameObject.name == "Sistema_Esqueletico")
            {
                esqueletico = s;
            }
            if (s.gameObject.name == "IntestinoGrosso")
            {
                intestinoGrosso = s;
                s.gameObject.GetComponent<SelectableObject>().ShowDetail(true);
            }
        }
    }

    public override void ObjectWasSelected(SelectableObject obj)
    {
        // The outer check fades both systems for either inner system, then the nested check picks
        // which AnimatorControl to show and play.
        if (obj.gameObject.name == "Sistema_Circulatorio" || obj.gameObject.name == "SistemaDigestorio")
        {
            muscular.SetTransparent(true);
            esqueletico.SetTransparent(true);
            if (obj.gameObject.name == "Sistema_Circulatorio")
            {
                animationManager.ShowAnimationMenu(GameObject.Find("Sistema_Circulatorio").GetComponent<AnimatorControl>());
                animationManager.PlayBtn();
            }
            else if (obj.gameObject.name == "SistemaDigestorio")
            {
                animationManager.ShowAnimationMenu(GameObject.Find("SistemaDigestorio").GetComponent<AnimatorControl>());
                animationManager.PlayBtn();
            }
        }
        else
        {
            muscular.SetTransparent(false);
            esqueletico.SetTransparent(false);
        }
    }

    /// <summary>
    /// Action names other than the two below change nothing.
    /// </summary>
    public override void ExecuteUniqueAction(string name)
    {
        if (name == "ShowCutIntestine")
        {
            this.intestinoGrosso.ShowDetail(true);
        }
        if (name == "ShowWholeIntestine")
        {
            this.intestinoGrosso.ShowDetail(false);
        }
    }
}
