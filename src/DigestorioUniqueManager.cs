/*
 * Keeps detail views open on the Digestorio organs: Initialize, and every later selection of
 * SistemaDigestorio, turns detail on for the same six objects. GlandulasSalivares is made
 * transparent once at start. CrossSectionHasChanged copies a detail change on Boca to Lingua and
 * Faringe, and a change on Lingua back to Boca.
 */
using UnityEngine;

public class DigestorioUniqueManager : UniqueLessonManager
{
    protected override void Initialize()
    {
        GameObject.Find("Estomago").GetComponent<SelectableObject>().ShowDetail(true);
        GameObject.Find("IntestinoGrosso").GetComponent<SelectableObject>().ShowDetail(true);
        GameObject.Find("Boca").GetComponent<SelectableObject>().ShowDetail(true);
        GameObject.Find("Lingua").GetComponent<SelectableObject>().ShowDetail(true);
        GameObject.Find("Faringe").GetComponent<SelectableObject>().ShowDetail(true);
        GameObject.Find("Esofago").GetComponent<SelectableObject>().ShowDetail(true);
        // Only Initialize does this; selecting SistemaDigestorio does not repeat it.
        GameObject.Find("GlandulasSalivares").GetComponent<SelectableObject>().SetTransparent(true);
        GameObject.Find("MainMenuBtn").name = "AnatomiaBtn";
    }

    public override void ObjectWasSelected(SelectableObject obj)
    {
        // Reselecting the whole system restores detail on all six organs, undoing any
        // cross-section toggles made since.
        if (obj.gameObject.name == "SistemaDigestorio")
        {
            GameObject.Find("Estomago").GetComponent<SelectableObject>().ShowDetail(true);
            GameObject.Find("IntestinoGrosso").GetComponent<SelectableObject>().ShowDetail(true);
            GameObject.Find("Boca").GetComponent<SelectableObject>().ShowDetail(true);
            GameObject.Find("Lingua").GetComponent<SelectableObject>().ShowDetail(true);
            GameObject.Find("Faringe").GetComponent<SelectableObject>().ShowDetail(true);
            GameObject.Find("Esofago").GetComponent<SelectableObject>().ShowDetail(true);
        }
    }

    public override void CrossSectionHasChanged(SelectableObject obj, bool showing)
    {
        //if the mouth is showing detail, shows the inner mouth
        if (obj.gameObject.name == "Boca")
        {
            // ShowDetail on a partner runs only when its state differs. For example, if Boca turns
            // on while Lingua is already on, Lingua is left alone and only Faringe may change.
            if (GameObject.Find("Lingua").GetComponent<SelectableObject>().IsShowingDetail() != showing)
            {
                GameObject.Find("Lingua").GetComponent<SelectableObject>().ShowDetail(showing);
            }

            if (GameObject.Find("Faringe").GetComponent<SelectableObject>().IsShowingDetail() != showing)
            {
                GameObject.Find("Faringe").GetComponent<SelectableObject>().ShowDetail(showing);
            }
        }
        else if (obj.gameObject.name == "Lingua")
        {
            if (GameObject.Find("Boca").GetComponent<SelectableObject>().IsShowingDetail() != showing)
            {
                GameObject.Find("Boca").GetComponent<SelectableObject>().ShowDetail(showing);
            }
        }
    }
}
