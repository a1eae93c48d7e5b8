/*
 * Runs the full mixing-lab lesson, where lesson 0 steps through many experiments two steps at a
 * time. An even step selects an experiment, rewinds and pauses its animation, and highlights its
 * parts in set colours. The odd step after it plays that animation. Selecting an experiment
 * deactivates every other one. Any other selection, and every step, limits the camera's orbit
 * around SceneCenter, which is created if missing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LaboratorioDeMisturasUniqueManager : UniqueLessonManager
{
    public List<SelectableObject> experiments;
    public List<SelectableObject> highlights;

    protected override void Initialize()
    {
        cameraHover.maxDist = 1.6f;
    }

    public override void ObjectWasSelected(SelectableObject obj)
    {
        foreach(SelectableObject exp in experiments)
        {
            // Picking an experiment returns early, so the camera-angle limit below is applied only
            // when a non-experiment is selected.
            if(exp == obj)
            {
                foreach(SelectableObject exp2 in experiments)
                {
                    if(exp2 != exp)
                    {
                        exp2.gameObject.SetActive(false);
                    }
                }

                return;
            }
        }

        GameObject center = GameObject.Find("SceneCenter");
        if (center == null)
            center = new GameObject("SceneCenter");

        cameraHover.LimitCameraAngles(0, 360, -5, 70, center.transform);
    }

    public override void StepWasSelected(int lesson, int part, int step)
    {
        // All highlights are cleared first, so each step shows only its own colours.
        foreach (SelectableObject obj in highlights)
        {
            obj.Highlight(false, string.Empty);
        }

        if (lesson == 0 && part == 0)
        {
            // Two steps map to each experiment. Step 5 of part 0 gives 5 / 2 = 2, so it uses
            // experiment 2 and, being odd, plays its animation.
            SetExperimentOnTable(step / 2);

            //play
            if (step % 2 == 1)
            {
                animationManager.PlayBtn();
            }
        }
        else if (lesson == 0 && part == 1)
        {
            // Part 1 starts at experiment 7, so step 4 gives 4 / 2 + 7 = 9.
            SetExperimentOnTable(step / 2 + 7);

            //play
            if (step % 2 == 1)
            {
                animationManager.PlayBtn();
            }
        }

        // Highlights are laid out in step order: part 0's even steps 0–12 use entries 0–18, and
        // part 1's steps 0–4 use entries 19–31. The list therefore needs at least 32 entries. Odd
        // steps set no highlights.
        if (lesson == 0 && part == 0 && step == 0)
        {
            highlights[0].Highlight(true, "blue");
        }
        else
        if (lesson == 0 && part == 0 && step == 2)
        {
            highlights[1].Highlight(true, "red");
            highlights[2].Highlight(true, "blue");
            highlights[3].Highlight(true, "green");
        }
        else
        if (lesson == 0 && part == 0 && step == 4)
        {
            highlights[4].Highlight(true, "blue");
            highlights[5].Highlight(true, "green");
            highlights[6].Highlight(true, "red");
            highlights[7].Highlight(true, "brown");
        }
        else
        if (lesson == 0 && part == 0 && step == 6)
        {
            highlights[8].Highlight(true, "red");
            highlights[9].Highlight(true, "blue");
            highlights[10].Highlight(true, "green");
            highlights[11].Highlight(true, "yellow");
            highlights[12].Highlight(true, "orange");
        }
        else
        if (lesson == 0 && part == 0 && step == 8)
        {
            highlights[13].Highlight(true, "blue");
        }
        else
        if (lesson == 0 && part == 0 && step == 10)
        {
            highlights[14].Highlight(true, "red");
            highlights[15].Highlight(true, "green");
            highlights[16].Highlight(true, "blue");
            highlights[17].Highlight(true, "brown");
        }
        else
        if (lesson == 0 && part == 0 && step == 12)
        {
            highlights[18].Highlight(true, "red");
        }
        else
        if (lesson == 0 && part == 1 && step == 0)
        {
            highlights[19].Highlight(true, "red");
            highlights[20].Highlight(true, "green");
            highlights[21].Highlight(true, "brown");
            highlights[22].Highlight(true, "blue");
            highlights[23].Highlight(true, "yellow");
        }
        else
        if (lesson == 0 && part == 1 && step == 2)
        {
            highlights[24].Highlight(true, "red");
            highlights[25].Highlight(true, "green");
            highlights[26].Highlight(true, "blue");
            highlights[27].Highlight(true, "brown");
            highlights[28].Highlight(true, "purple");
            highlights[29].Highlight(true, "yellow");
            highlights[30].Highlight(true, "yellow");
        }
        else
        if (lesson == 0 && part == 1 && step == 4)
        {
            highlights[31].Highlight(true, "blue");
        }


        GameObject center = GameObject.Find("SceneCenter");
        if (center == null)
            center = new GameObject("SceneCenter");

        // This runs for every step, including those that also select an experiment.
        cameraHover.LimitCameraAngles(0, 360, -5, 70, center.transform);
    }

    void SetExperimentOnTable(int exp)
    {
        selectManager.Select(experiments[exp]);
              
            // Jumps to a normalized time of 0.001 and pauses, leaving the experiment at its
            // opening frame until the odd step calls PlayBtn.
            experiments[exp].gameObject.GetComponent<AnimatorControl>().PlayAnimationAtNormalizedTime(0.001f);
            animationManager.PauseBtn();
        
    }
}
