/*
 * Runs the atomic-models lesson scene. Initialize hides the Dalton object, starts the neon atom's
 * loop, picks the periodic-table texture for the current language and renames the main menu
 * button. ObjectWasSelected turns a click on a named model into a lesson step through
 * topicManager. StepWasSelected then sets the scene for that step: which vio object gets focus,
 * the electron's colour and blinking, and whether the energy object shows. Its two if/else chains
 * run one after the other and do not depend on each other.
 */
using UnityEngine;

public class AtomosQuimicaUniqueManager : UniqueLessonManager
{
    public GameObject eletron;
    public GameObject energy;
    public GameObject[] vio;
    public AnimatorControl RutherfordBohr_AnimatorControl;

    public Texture[] tabela_quimicaTex;
    public GameObject tabelaQuimica;

    protected override void Initialize()
    {
        selectManager.Hide(GameObject.Find("Dalton").GetComponent<SelectableObject>());

        GameObject.Find("AtomoNe").GetComponent<AnimatorControl>().PlayAnimationPart("LoopNe001");

        // The language index from GetLanguage is used directly as the array index, so
        // tabela_quimicaTex needs a texture for every index it can return.
        tabelaQuimica.renderer.material.mainTexture = tabela_quimicaTex[SelectableObjectsDisplayNames.GetLanguage()];

        // Once renamed, later lookups of "MainMenuBtn" no longer find this object.
        GameObject.Find("MainMenuBtn").name = "ModelosAtomicosBtn";
    }

    public override void ObjectWasSelected(SelectableObject obj)
    {
        // Each model object jumps to its own lesson step, as if it were chosen in the lesson menu,
        // so the lesson menu follows and StepWasSelected runs.
        if (obj.transform.name.Equals("Dalton"))
            topicManager.SelectStep(0, 1, 0);
        else if (obj.transform.name.Equals("Modelo_Thomson"))
            topicManager.SelectStep(0, 3, 1);
        else if (obj.transform.name.Equals("Rutherford-Bohr"))
            topicManager.SelectStep(0, 5, 4);
        else if (obj.transform.name.Equals("AtomoNe"))
            topicManager.SelectStep(0, 5, 0);
        else if (obj.transform.name.Equals("Rutherford"))
            topicManager.SelectStep(0,4,0);
        else if (obj.transform.name.Equals("Tudo_de_Croocks"))
            topicManager.SelectStep(0, 2, 1);
    }

    public override void StepWasSelected(int lesson, int part, int step)
    {
        // This runs before the chains below and is not tied to any particular step of part 1.
        if (lesson == 0 && part == 1)
            animationManager.StopAndHideAnimationMenu();

        // Across these three branches, steps 1 to 7 of part 1 all focus vio[0].
        if (lesson == 0 && part == 1 && (step == 1 || step == 2 || step == 3 || step == 4))
        {
            selectManager.Focus(vio[0].GetComponent<SelectableObject>());
        }
        else if (lesson == 0 && part == 1 && (step == 5))
        {
            selectManager.Focus(vio[0].GetComponent<SelectableObject>());
        }
        else if (lesson == 0 && part == 1 && (step == 6 || step == 7))
        {
            selectManager.Focus(vio[0].GetComponent<SelectableObject>());
        }
        else if (lesson == 0 && part == 2 && step == 1)
        {
            animationManager.animMenu.SetActive(false);
        }
        else if (lesson == 0 && part == 5 && step == 6)
        {
            // Only part 5 step 6 gives a red, blinking electron. Both the main colour and the
            // shader's _OutlineColor are set so the outline matches.
            eletron.GetComponent<BlinkerScript>().enabled = true;
            eletron.renderer.material.color = new Color(1.0f, 0.0f, 0.0f);
            eletron.renderer.material.SetColor("_OutlineColor", new Color(1.0f, 0.0f, 0.0f));
        }
        else
        {
            // Every other step, part 5 step 7 included, turns blinking off and sets the electron
            // back to blue.
            eletron.GetComponent<BlinkerScript>().enabled = false;
            eletron.renderer.material.color = new Color(0.0f, 0.0f, 1.0f);
            eletron.renderer.material.SetColor("_OutlineColor", new Color(0.0f, 0.0f, 1.0f));
        }


        // The energy object is only changed by the last two branches. On part 5 steps 2 to 4 and
        // part 6 steps 2 to 4 it keeps whatever state it had.
        if (lesson == 0 && part == 5 && (step == 2 || step == 3))
        {
            selectManager.Focus(vio[3].GetComponent<SelectableObject>());
        }
        else if (lesson == 0 && part == 5 && (step == 4))
        {
            selectManager.Focus(vio[2].GetComponent<SelectableObject>());
        }
        else if (lesson == 0 && part == 6 && (step == 2 || step == 3 || step == 4))
        {
            selectManager.Focus(vio[2].GetComponent<SelectableObject>());
        }
        else if (lesson == 0 && part == 5 && (step == 6 || step == 7))
        {
            // Shown only for part 5 steps 6 and 7.
            energy.SetActive(true);
        }
        else
        {
            energy.SetActive(false);
        }

        Debug.Log("Lesson: " + lesson + "; Part: " + part + "; Step: " + step);
    }
}
