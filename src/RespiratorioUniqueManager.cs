/*
 * Caches Pulmoes at start and leaves it transparent only while Bronquios is the selected object.
 */
using UnityEngine;

public class RespiratorioUniqueManager : UniqueLessonManager
{
    private SelectableObject pulmao;

    protected override void Initialize()
    {
        foreach (SelectableObject s in GameObject.Find("SceneObjects").GetComponentsInChildren(typeof(SelectableObject), true))
        {
            if (s.gameObject.name == "Pulmoes")
            {
                this.pulmao = s;
            }
        }
        GameObject.Find("MainMenuBtn").name = "AnatomiaBtn";
    }

    public override void ObjectWasSelected(SelectableObject obj)
    {

        this.pulmao.SetTransparent(true);
        // The call in the branch sets the final state: Bronquios ends with Pulmoes transparent,
        // and any other selection ends with it opaque.
        if (obj.gameObject.name == "Bronquios")
        {
            this.pulmao.SetTransparent(true);
        }
        else
        {
            this.pulmao.SetTransparent(false);
        }
    }
}
