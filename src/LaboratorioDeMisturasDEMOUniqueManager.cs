/*
 * Runs a two-experiment version of the mixing-lab lesson. Part 0 of lesson 0 uses experiment 0 and
 * part 1 uses experiment 1. On step 0 the experiment is set up paused with five coloured
 * highlights, and on step 1 its animation plays. When an experiment is selected, every other
 * experiment is deactivated. Any other selection, and every step, limits the camera's orbit around
 * SceneCenter.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LaboratorioDeMisturasDEMOUniqueManager : UniqueLessonManager
{
    public List<SelectableObject> experiments;
    public List<SelectableObject> highlights;

    protected override void Initialize()
    {
        // Caps how far the camera can move from its target.
        cameraHover.maxDist = 1.6f;
    }

    public override void ObjectWasSelected(SelectableObject obj)
    {
        foreach (SelectableObject exp in experiments)
        {
            // When an experiment is picked, the others are deactivated and the method returns
            // early, so the camera limit below is not applied for that selection.
            if (exp == obj)
            {
                foreach (SelectableObject exp2 in experiments)
                {
                    if (exp2 != exp)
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
        // Every highlight is cleared at the start of each step, so only the current step's colours
        // remain.
        foreach (SelectableObject obj in highlights)
        {
            obj.Highlight(false, string.Empty);
        }

        if (lesson == 0 && part == 0)
        {
            SetExperimentOnTable(0);
            //play
            if (step == 1)
            {
                animationManager.PlayBtn();
            }
        }
        else if (lesson == 0 && part == 1)
        {
            SetExperimentOnTable(1);
            //play
            if (step == 1)
            {
                animationManager.PlayBtn();
            }
        }

        if (lesson == 0 && part == 0 && step == 0)
        {
            // Step 0 of each part uses five of the ten highlight entries, indices 0–4 for part 0
            // and 5–9 for part 1.
            highlights[0].Highlight(true, "red");
            highlights[1].Highlight(true, "blue");
            highlights[2].Highlight(true, "green");
            highlights[3].Highlight(true, "yellow");
            highlights[4].Highlight(true, "orange");
        }
        else
            if (lesson == 0 && part == 1 && step == 0)
            {
                highlights[5].Highlight(true, "red");
                highlights[6].Highlight(true, "green");
                highlights[7].Highlight(true, "brown");
                highlights[8].Highlight(true, "blue");
                highlights[9].Highlight(true, "yellow");
            }

        GameObject center = GameObject.Find("SceneCenter");
        if (center == null)
            center = new GameObject("SceneCenter");

        // A missing SceneCenter is created empty at the world origin.
        cameraHover.LimitCameraAngles(0, 360, -5, 70, center.transform);
    }

    void SetExperimentOnTable(int exp)
    {
        selectManager.Select(experiments[exp]);
              
            // The animation is jumped to a normalized time of 0.001, near its start, and paused,
            // so the experiment waits at its first frame until a step plays it.
            experiments[exp].gameObject.GetComponent<AnimatorControl>().PlayAnimationAtNormalizedTime(0.001f);
            animationManager.PauseBtn();
        
    }
}
