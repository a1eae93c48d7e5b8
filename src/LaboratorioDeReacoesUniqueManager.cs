/*
 * Sets up a chemistry-reaction lesson scene by mapping each selected lesson step to an experiment
 * object, a point in its animation and a set of coloured highlights. StepWasSelected is the entry
 * point. It clears every highlight, then runs at most one branch that places an experiment through
 * SetExperimentOnTable or SetExperimentDetailOnTable, may pause it, and colours some highlights.
 * It ends by resetting the camera orbit around SceneCenter. ObjectWasSelected deactivates the
 * other experiments and all details when an experiment is picked. All three lists are read by
 * fixed index, so their order must match the indices used below.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaboratorioDeReacoesUniqueManager : UniqueLessonManager
{
    /// <summary>
    /// Read at indices 0 to 14 by the step branches; each list position stands for one experiment,
    /// so reordering changes which experiment a step shows.
    /// </summary>
    public List<SelectableObject> experiments;
    /// <summary>
    /// Read at indices 0 to 10, each detail paired with the experiment of the same index in every
    /// SetExperimentDetailOnTable call.
    /// </summary>
    public List<SelectableObject> details;
    /// <summary>
    /// Indices 0 to 38 are turned on by the step branches; every entry, used or not, is turned off
    /// at the start of each step.
    /// </summary>
    public List<SelectableObject> highlights;

    protected override void Initialize ()
    {
        // Initial camera setup: sets a maximum orbit distance of 1.6 and, before any step runs,
        // full horizontal rotation with a narrow vertical range around CameraTarget. A GameObject
        // with that name must exist, since the result of Find is dereferenced without a check.
        cameraHover.maxDist = 1.6f;
        cameraHover.LimitCameraAngles (0, 360, -10, 20, GameObject.Find ("CameraTarget").transform);
    }

    public override void ObjectWasSelected(SelectableObject obj) {

        // Compares references against each experiment. On a match, every other experiment and
        // every detail is deactivated, the chosen experiment keeps its state, and the method
        // returns before the SceneCenter code below.
        foreach (SelectableObject experiment in experiments) {
            
            if(experiment == obj) {

                foreach (SelectableObject _experiment in experiments) {
                    if(_experiment != experiment)
                        _experiment.gameObject.SetActive(false);
                }

                foreach (SelectableObject detail in details) {
                    detail.gameObject.SetActive(false);
                }

                return;

            }

        }

        // Reached only when obj is not in experiments; such a selection only makes sure a
        // SceneCenter object exists.
        GameObject go = GameObject.Find ("SceneCenter");
        if (go == null)
            go = new GameObject ("SceneCenter");
    }

    /// <summary>
    /// Each lesson, part and step triple chooses one branch. Triples with no branch still clear the
    /// highlights and reset the camera at the end.
    /// </summary>
    public override void StepWasSelected (int lesson, int part, int step)
    {
        Debug.Log ("Lesson: " + lesson + "; Part: " + part + "; Step: " + step);
        // Turning off every highlight first means a step shows only the highlights it turns on
        // itself, whatever the previous step lit.
        foreach (SelectableObject highlight in this.highlights) {
            highlight.Highlight (false, string.Empty);
        }

        // This if stands apart from the else-if chain below, but its part value differs from every
        // branch there, so at most one branch runs per call.
        if (lesson == 0 && part == 0 && step == 0) { // Definicao de Reacoes

            SetExperimentOnTable (0);

            // Experiments whose AnimatorControl is fetched without a null check, as here, must
            // carry that component. Otherwise this line throws, even though SetExperimentOnTable
            // tolerates its absence.
            experiments [0].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

            highlights [1].Highlight (true, "green");
            highlights [2].Highlight (true, "blue");
            highlights [3].Highlight (true, "red");
            highlights [4].Highlight (true, "purple");
                
        }

        // Most topics follow the same sequence: a first step shows the experiment and pauses it; a
        // step with highlights adds coloured markers; a step shows it again without pausing; a
        // last step shows the matching detail. For example, part 1 steps 4, 5 and 6 use experiment
        // 1, highlights 5 to 9, then detail 1.
        if (lesson == 0 && part == 1 && step == 0) { // Condicoes de Reacao

            SetExperimentOnTable (0);

            experiments [0].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

        } else if (lesson == 0 && part == 1 && step == 1) { // Condicoes de Reacao

            SetExperimentOnTable (0);

            experiments [0].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

            //estado destaque

            highlights [0].Highlight (true, "orange");
            highlights [1].Highlight (true, "green");
            highlights [2].Highlight (true, "blue");
            highlights [3].Highlight (true, "red");
            highlights [4].Highlight (true, "purple");

        } else if (lesson == 0 && part == 1 && step == 2) { // 1.1 - Efeito da temperatura

            SetExperimentOnTable (0);

        } else if (lesson == 0 && part == 1 && step == 3) {
            
            // Shows the first experiment in its end state together with detail 0.
            SetExperimentDetailOnTable (0, 0);

        } else if (lesson == 0 && part == 1 && step == 4) { // 1.2 - Efeito da Concentracao dos Reagentes

            SetExperimentOnTable (1);

            //estado da experiencia
            experiments [1].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

            highlights [5].Highlight (true, "orange");
            highlights [6].Highlight (true, "green");
            highlights [7].Highlight (true, "blue");
            highlights [8].Highlight (true, "red");
            highlights [9].Highlight (true, "purple");


        } else if (lesson == 0 && part == 1 && step == 5) {
            
            SetExperimentOnTable (1);

        } else if (lesson == 0 && part == 1 && step == 6) {
            
            SetExperimentDetailOnTable (1, 1);

        } else if (lesson == 0 && part == 2 && step == 0) { // 1.3 - Efeito da área superficial
            
            SetExperimentOnTable (2);

            experiments [2].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

        } else if (lesson == 0 && part == 2 && step == 1) { // 1.3 - Efeito da área superficial

            SetExperimentOnTable (2);

            experiments[2].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

            highlights [10].Highlight (true, "red");
            highlights [11].Highlight (true, "green");
            highlights [12].Highlight (true, "blue");
            highlights [13].Highlight (true, "purple");

        } else if (lesson == 0 && part == 2 && step == 2) {
            
            SetExperimentOnTable (2);

        } else if (lesson == 0 && part == 2 && step == 3) {
            
            SetExperimentDetailOnTable (2, 2);

        } else if (lesson == 0 && part == 2 && step == 4) { // 1.4 - Efeito de catalisador

            SetExperimentOnTable (3);

            experiments [3].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

            highlights [14].Highlight (true, "red");
            highlights [15].Highlight (true, "green");
            highlights [16].Highlight (true, "blue");
            highlights [17].Highlight (true, "purple");

        } else if (lesson == 0 && part == 2 && step == 5) {
            
            SetExperimentOnTable (3);

        } else if (lesson == 0 && part == 2 && step == 6) {
            
            SetExperimentDetailOnTable (3, 3);

        } else if (lesson == 0 && part == 3 && step == 0) {
            
            SetExperimentOnTable (4);

            experiments [4].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

        } else if (lesson == 0 && part == 3 && step == 1) {
            
            SetExperimentOnTable (4);

            experiments [4].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

            highlights[18].Highlight (true, "red");
            highlights[19].Highlight (true, "green");
            highlights[20].Highlight (true, "blue");
            highlights[21].Highlight (true, "purple");

        } else if (lesson == 0 && part == 3 && step == 2) {
            
            SetExperimentOnTable (4);

        } else if (lesson == 0 && part == 3 && step == 3) {
            
            SetExperimentDetailOnTable (4, 4);

        } else if (lesson == 0 && part == 3 && step == 4) {
            
            SetExperimentOnTable (5);

            experiments [5].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

            highlights[22].Highlight (true, "red");
            highlights[23].Highlight (true, "green");
            highlights[24].Highlight (true, "blue");
            highlights[25].Highlight (true, "purple");


        } else if (lesson == 0 && part == 3 && step == 5) {
            
            SetExperimentOnTable (5);

        } else if (lesson == 0 && part == 3 && step == 6) {
            
            SetExperimentDetailOnTable (5, 5);

        } else if (lesson == 0 && part == 4 && step == 0) {
            
            SetExperimentOnTable (6);

            experiments [6].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

        } else if (lesson == 0 && part == 4 && step == 1) {
            
            SetExperimentOnTable (6);

            // This step lights highlights without a pause call, unlike the other highlight steps
            // before it.
            highlights[26].Highlight (true, "red");
            highlights[27].Highlight (true, "blue");

        } else if (lesson == 0 && part == 4 && step == 2) {
            
            SetExperimentDetailOnTable (6, 6);

        } else if (lesson == 0 && part == 4 && step == 3) {
            
            SetExperimentOnTable (7);

            experiments [7].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

            highlights[28].Highlight (true, "red");
            highlights[29].Highlight (true, "blue");

            // Narrows the orbit around this experiment's centre and returns before the closing
            // call of this method, which would reset the limits to the scene centre.
            cameraHover.LimitCameraAngles (0, 10, 0, 10, experiments[7].gameObject.GetComponent<SelectableObject>().GetCenter());
            return;

        } else if (lesson == 0 && part == 4 && step == 4) {
            
            SetExperimentOnTable (7);

        } else if (lesson == 0 && part == 4 && step == 5) {
            
            SetExperimentDetailOnTable (7, 7);

        } else if (lesson == 0 && part == 4 && step == 6) {
            
            SetExperimentOnTable (8);

            // Experiment 8 is paused through the shared animationManager rather than through its
            // own AnimatorControl.
            animationManager.PauseBtn ();

            highlights[30].Highlight (true, "blue");
            highlights[31].Highlight (true, "red");

        } else if (lesson == 0 && part == 4 && step == 7) {
            
            SetExperimentOnTable (8);

        } else if (lesson == 0 && part == 4 && step == 8) {
            
            SetExperimentDetailOnTable (8, 8);

        } else if (lesson == 0 && part == 4 && step == 9) { //6.2
            
            // Goes back to experiment 6, placed again near the start of its animation.
            SetExperimentOnTable (6);

        } else if (lesson == 0 && part == 5 && step == 0) { // 1.7 - Reacoes de Combustao
            
            SetExperimentOnTable (9);

            experiments [9].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

            highlights[32].Highlight (true, "green");
            highlights[33].Highlight (true, "red");


        } else if (lesson == 0 && part == 5 && step == 1) {
            
            SetExperimentOnTable (9);

        } else if (lesson == 0 && part == 5 && step == 2) {
            
            SetExperimentDetailOnTable (9, 9);

        } else if (lesson == 0 && part == 5 && step == 3) {//7.2
            
            SetExperimentOnTable (10);

            experiments [10].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

            highlights[34].Highlight (true, "red");
            highlights[35].Highlight (true, "blue");

        } else if (lesson == 0 && part == 5 && step == 4) {
            
            SetExperimentOnTable (10); 

        } else if (lesson == 0 && part == 5 && step == 5) {
            
            SetExperimentDetailOnTable (10, 10);

        } else if (lesson == 0 && part == 6 && step == 0) { // 1.8 - Equação Química
            
            SetExperimentOnTable (11);

            experiments [11].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

        } else if (lesson == 0 && part == 6 && step == 1) {
            
            SetExperimentOnTable (11);

            experiments [11].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();

            highlights[36].Highlight (true, "red");
            highlights[37].Highlight (true, "green");
            highlights[38].Highlight (true, "blue");

        } else if(lesson == 0 && part == 6 && step == 2) {

            SetExperimentOnTable (11);

        } else if(lesson == 0 && part == 6 && step == 3) {

            // Steps 3 to 5 of part 6 only place experiments 12, 13 and 14, with no pause and no
            // highlights.
            SetExperimentOnTable (12);

        } else if(lesson == 0 && part == 6 && step == 4) {

            SetExperimentOnTable (13);

        } else if(lesson == 0 && part == 6 && step == 5) {

            SetExperimentOnTable (14);

        }
                
        GameObject go = GameObject.Find ("SceneCenter");
        if (go == null)
            go = new GameObject ("SceneCenter");
        // Runs after every step, matched or not (0/4/3 returns before it), so each step ends with
        // the default orbit limits around SceneCenter.
        cameraHover.LimitCameraAngles (0, 360, -5, 70, go.transform);

    }

    /// <summary>
    /// Selects the experiment through selectManager. If it has an AnimatorControl, its animation is
    /// placed at 0.001, just above the low end, where the detail variant uses 0.99. Experiments
    /// without the component are only selected.
    /// </summary>
    private void SetExperimentOnTable (int exp) {
        selectManager.Select (experiments[exp]);
        if(experiments[exp].gameObject.GetComponent<AnimatorControl> () != null)
            experiments[exp].gameObject.GetComponent<AnimatorControl> ().PlayAnimationAtNormalizedTime (0.001f);
    }

    /// <summary>
    /// The experiment is selected first and its animation is set to 0.99 and paused, showing it
    /// near its end. The detail is then selected and started at 0.001. For example, (3, 3) shows
    /// experiment 3 near its end beside detail 3 near its start.
    /// </summary>
    private void SetExperimentDetailOnTable (int exp, int detail) {
        selectManager.Select (experiments[exp]);
        if(experiments[exp].gameObject.GetComponent<AnimatorControl> () != null) {
            experiments[exp].gameObject.GetComponent<AnimatorControl> ().PlayAnimationAtNormalizedTime (0.99f);
            experiments[exp].gameObject.GetComponent<AnimatorControl> ().DelayedPause ();
        }
        // Unlike the experiment, the detail is not paused after being placed at 0.001, and details
        // without an AnimatorControl are only selected.
        selectManager.Select (details[detail]);
        if(details[detail].gameObject.GetComponent<AnimatorControl> () != null)
            details[detail].gameObject.GetComponent<AnimatorControl> ().PlayAnimationAtNormalizedTime (0.001f);
    }

}
