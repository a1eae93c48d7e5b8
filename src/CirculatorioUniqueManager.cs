/*
 * Drives the Circulatorio lesson scene: the base Start runs Initialize once, which picks the
 * marker face texture by language, hides MarcadorBatimento, selects Sistema_Circulatorio and
 * caches Coracao with its detail on. The selection and step callbacks later reuse that cached
 * Coracao and the heartMsgNotShowed flag, so Initialize must have run before either callback
 * arrives.
 */
using UnityEngine;

public class CirculatorioUniqueManager : UniqueLessonManager
{
    /// <summary>
    /// True from Initialize until the first Coracao selection, which shows the help message and
    /// then clears it.
    /// </summary>
    private bool heartMsgNotShowed;
    private SelectableObject coracao;
    public Texture englishTexture, ptTexture;
    public GameObject heartbeatMarkerFace;

    protected override void Initialize()
    {
        // Any language other than Portuguese falls back to the English texture.
        if(SelectableObjectsDisplayNames.GetLanguage() == (int) SelectableObjectsDisplayNames.Languages.PORTUGUESE)
        {
            heartbeatMarkerFace.renderer.material.mainTexture = ptTexture;
        }
        else
        {
            heartbeatMarkerFace.renderer.material.mainTexture = englishTexture;
        }
        this.heartMsgNotShowed = true;
        this.selectManager.Hide(GameObject.Find("MarcadorBatimento").GetComponent<SelectableObject>());
        this.selectManager.Select(GameObject.Find("Sistema_Circulatorio").GetComponent<SelectableObject>());
        GameObject.Find("MainMenuBtn").name = "AnatomiaBtn";
        this.coracao = GameObject.Find("Coracao").GetComponent<SelectableObject>();
        this.coracao.ShowDetail(true);
    }

    public override void ObjectWasSelected(SelectableObject obj)
    {
        if (obj.gameObject.name == "Sistema_Circulatorio")
        {
            animationManager.ShowAnimationMenu(GameObject.Find("Sistema_Circulatorio").GetComponent<AnimatorControl>());
            animationManager.PlayBtn();
        }
        if (obj.gameObject.name == "Coracao")
        {
            // The help message and detail view come only with the first heart selection.
            if (this.heartMsgNotShowed)
            {
                this.modeManager.ShowMessage(MessageStrings.GetMessage("HEART_HELP_MSG"));
                obj.ShowDetail(true);
                this.heartMsgNotShowed = false;
            }
            // Searching children with includeInactive true also reaches MarcadorBatimento when it
            // is inactive, which GameObject.Find would miss. The marker hidden in Initialize is
            // shown again on every Coracao selection, not just the first.
            foreach (SelectableObject s in GameObject.Find("SceneObjects").GetComponentsInChildren(typeof(SelectableObject), true))
            {
                if (s.gameObject.name == "MarcadorBatimento")
                {
                    selectManager.Show(s);
                }
            }
            this.selectManager.Show(obj);
        }
    }

    public override void ExecuteUniqueAction(string name)
    {

    }

    public override void StepWasSelected(int lesson, int part, int step)
    {
       print("lesson "+lesson+" part "+part+" step "+step);
        // Step 1 of part 0 turns the Coracao detail off and step 1 of part 1 turns it back on.
        // Every other step leaves it as it was.
        if (lesson == 0 && part == 0 && step == 1)
        {
            this.coracao.ShowDetail(false);
        }

        if (lesson == 0 && part == 1 && step == 1)
        {
            this.coracao.ShowDetail(true);
        }
    }
}
