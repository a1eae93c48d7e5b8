/*
 * Runs a scripted lesson scene in which StepWasSelected maps each (lesson, part, step) triple to a
 * camera move plus changes to visibility, colour, parenting and animation, and Update animates the
 * results every frame. The two ion models, NaCl and Al3F, each have a small state machine: a state
 * field and a timer are written by StepWasSelected and read by Update, which spins the model or
 * animates an electron moving from an initial marker to a final one. Initialize starts the NaCl
 * spin at once, while the Al3F block stays idle until step 4 of part 1 is chosen. The covalente,
 * covalente2 and metal models are driven through AnimatorControl parts instead, some of them
 * delayed by a coroutine.
 */
using UnityEngine;

public class LigacoesQuimicasUniqueManager : UniqueLessonManager {
    /// <summary>
    /// Used by steps 0 and 1 of part 0: the camera moves to estabCamPos, and its orbit distance is
    /// the gap between that spot and estab.
    /// </summary>
    public GameObject estab;
    public GameObject estabCamPos;
    /// <summary>
    /// Target whose distance from NaClCamViews[0] sets the camera distance in part 1, steps 0 to 3.
    /// </summary>
    public GameObject NaCl;
    public GameObject[] NaClSubtitle;
    /// <summary>
    /// Signal objects are hidden in step 0, set active at alpha 0 in step 1 and faded in by Update,
    /// and shown at alpha 1 in steps 2 and 3.
    /// </summary>
    public GameObject[] NaClSignal;
    public GameObject[] NaClExtra;
    /// <summary>
    /// Shell groups K, L and M are tinted red, green and blue at alpha 0.26, or all in one shared
    /// tint. NaClLayerM[1] is the one object whose alpha the transfer fades to 0.
    /// </summary>
    public GameObject[] NaClLayerK;
    public GameObject[] NaClLayerL;
    public GameObject[] NaClLayerM;
    /// <summary>
    /// Only index 0 is read.
    /// </summary>
    public GameObject[] NaClCamViews;
    /// <summary>
    /// Spun about Y in states 1 and 3, and snapped to world Euler angles (0, 270, 90) when step 1
    /// starts the transfer.
    /// </summary>
    public GameObject[] NaClObjsThatMustBeRotatedButTheirBonesAreFuckingEverything;
    /// <summary>
    /// The electron is placed in world space between the two marker objects, and it is reparented
    /// under one marker's parent or the other's.
    /// </summary>
    public GameObject NaClFugitiveEletron;
    public GameObject NaClFugitiveEletronInitialTransform;
    public GameObject NaClFugitiveEletronFinalTransform;
    /// <summary>
    /// Seconds since step 1 started the transfer. The electron rests for the first 2 seconds and
    /// moves during the next 2.
    /// </summary>
    private float NaClFugitiveEletronTime = 0;
    /// <summary>
    /// 0 does nothing, 1 spins, 2 runs the transfer, and 3 spins after the transfer ends.
    /// </summary>
    private int NaClState = 0;
    
    public GameObject Al3F;
    public GameObject[] Al3FSubtitle;
    public GameObject[] Al3FSignal;
    public GameObject[] Al3FExtra;
    public GameObject[] Al3FLayerK;
    public GameObject[] Al3FLayerL;
    public GameObject[] Al3FLayerM;
    public GameObject[] Al3FCamViews;
    /// <summary>
    /// Same role as the NaCl rotation array, except that indices 1 and 6 turn the opposite way in
    /// Update.
    /// </summary>
    public GameObject[] Al3FObjsThatMustBeRotatedButTheirBonesAreFuckingEverything;
    /// <summary>
    /// These three arrays are parallel: electron i moves from initial marker i to final marker i.
    /// Only indices 0 to 2 are read, so each array needs at least three entries.
    /// </summary>
    public GameObject[] Al3FFugitiveEletron;
    public GameObject[] Al3FFugitiveEletronInitialTransform;
    public GameObject[] Al3FFugitiveEletronFinalTransform;
    private float Al3FFugitiveEletronTime = 0;
    /// <summary>
    /// Uses the same values as NaClState but starts at 0, so Update leaves the Al3F model alone
    /// until step 4 sets it to 1.
    /// </summary>
    private int Al3FState = 0;
    
    public GameObject covalente;
    public GameObject covalente2;
    public GameObject covalenteO;
    public GameObject covalenteH;
    public GameObject covalenteN2;
    /// <summary>
    /// Index 0 frames covalente and index 1 frames covalente2.
    /// </summary>
    public GameObject[] covalenteCamViews;
    public GameObject covalenteImg1;
    public GameObject covalenteImg2;
    
    public GameObject metal;
    public GameObject[] metalCamViews;
    
    public GameObject p1, parent1, parent2;

    /// <summary>
    /// Base-class hook that prepares the scene before any step is chosen.
    /// </summary>
    protected override void Initialize() {
        // GameObject.Find returns null when no active object has this name, and reading .name then
        // throws. After the rename, a search for the old name finds nothing.
        GameObject.Find("MainMenuBtn").name = "ModelosAtomicosBtn";
        // Only NaCl starts spinning; Al3FState keeps its default of 0.
        NaClState = 1;
    }
    
	/// <summary>
	/// The NaCl block and the Al3F block are independent chains, so both models can animate in the
	/// same frame.
	/// </summary>
	void Update () {
        if (NaClState == 1) {
            foreach (GameObject go in NaClObjsThatMustBeRotatedButTheirBonesAreFuckingEverything) {
                // Turns 0.5 degrees about local Y per Update call. The value is not scaled by
                // Time.deltaTime, so the turn per second follows the frame rate.
                go.transform.Rotate(0f, 0.5f, 0f);
            }
        } else if (NaClState == 2) {
            
            NaClFugitiveEletronTime = NaClFugitiveEletronTime + Time.deltaTime;
            // Holds at 0 for the first 2 seconds, then rises linearly over the next 2. For
            // example, t = 1 gives 0, t = 3 gives (3 - 2) / 2 = 0.5, and t = 4 gives 1.
            float progress = Mathf.Max(NaClFugitiveEletronTime - 2f, 0f) / 2f;
            // A per-axis linear interpolation from the initial to the final marker, written out in
            // full and not clamped. At progress 0.5 the electron sits at the midpoint. The marker
            // positions are read again every frame.
            Vector3 electronPosition = new Vector3(NaClFugitiveEletronInitialTransform.transform.position.x + (NaClFugitiveEletronFinalTransform.transform.position.x - NaClFugitiveEletronInitialTransform.transform.position.x)*progress, NaClFugitiveEletronInitialTransform.transform.position.y + (NaClFugitiveEletronFinalTransform.transform.position.y - NaClFugitiveEletronInitialTransform.transform.position.y)*progress, NaClFugitiveEletronInitialTransform.transform.position.z + (NaClFugitiveEletronFinalTransform.transform.position.z - NaClFugitiveEletronInitialTransform.transform.position.z)*progress);
            NaClFugitiveEletron.transform.position = electronPosition;
            // Keeps RGB and fades alpha from 0.26 down to 0, which is 0.13 at progress 0.5. The
            // end value matches the alpha that steps 2 and 3 set directly.
            NaClLayerM[1].renderer.material.color = new Color(NaClLayerM[1].renderer.material.color.r, NaClLayerM[1].renderer.material.color.g, NaClLayerM[1].renderer.material.color.b, (1f-progress)*0.26f);
            
            // The signals are re-activated every frame and their alpha tracks progress, so they
            // appear as the electron travels.
            foreach (GameObject go in NaClSignal) {
                go.SetActive(true);
                go.renderer.material.color = new Color(go.renderer.material.color.r, go.renderer.material.color.g, go.renderer.material.color.b, progress);
            }
            
            // This test runs after this frame's move, so the frame that passes 4 seconds still
            // places the electron. State 3 then spins without moving the electron again.
            if (NaClFugitiveEletronTime > 4)
                NaClState = 3;
        } else if (NaClState == 3) {
            foreach (GameObject go in NaClObjsThatMustBeRotatedButTheirBonesAreFuckingEverything) {
                go.transform.Rotate(0f, 0.5f, 0f);
            }
        }
        
        if (Al3FState == 1) {
            for (int i = 0; i < Al3FObjsThatMustBeRotatedButTheirBonesAreFuckingEverything.Length; i++) {
                // Indices 1 and 6 turn at -0.5 degrees. If the array has fewer than 7 entries,
                // index 6 is simply never reached.
                if (i == 1 || i == 6) {
                    Al3FObjsThatMustBeRotatedButTheirBonesAreFuckingEverything[i].transform.Rotate(0f, -0.5f, 0f);
                    continue;
                }
                Al3FObjsThatMustBeRotatedButTheirBonesAreFuckingEverything[i].transform.Rotate(0f, 0.5f, 0f);
            }
        } else if (Al3FState == 2) {
            
            Al3FFugitiveEletronTime = Al3FFugitiveEletronTime + Time.deltaTime;
            // Same timing as the NaCl transfer: a 2-second hold, then 2 seconds of motion.
            float progress = Mathf.Max(Al3FFugitiveEletronTime - 2f, 0f) / 2f;
            // All three electrons share one progress value, so they leave and arrive together.
            for (int i = 0; i < 3; i++) {
                Vector3 electronPosition = new Vector3(Al3FFugitiveEletronInitialTransform[i].transform.position.x + (Al3FFugitiveEletronFinalTransform[i].transform.position.x - Al3FFugitiveEletronInitialTransform[i].transform.position.x)*progress, Al3FFugitiveEletronInitialTransform[i].transform.position.y + (Al3FFugitiveEletronFinalTransform[i].transform.position.y - Al3FFugitiveEletronInitialTransform[i].transform.position.y)*progress, Al3FFugitiveEletronInitialTransform[i].transform.position.z + (Al3FFugitiveEletronFinalTransform[i].transform.position.z - Al3FFugitiveEletronInitialTransform[i].transform.position.z)*progress);
                Al3FFugitiveEletron[i].transform.position = electronPosition;
            }
            // For Al3F, the faded shell object is Al3FLayerM[0], not index 1.
            Al3FLayerM[0].renderer.material.color = new Color(Al3FLayerM[0].renderer.material.color.r, Al3FLayerM[0].renderer.material.color.g, Al3FLayerM[0].renderer.material.color.b, (1f - progress)*0.26f);
            
            foreach (GameObject go in Al3FSignal) {
                go.SetActive(true);
                go.renderer.material.color = new Color(go.renderer.material.color.r, go.renderer.material.color.g, go.renderer.material.color.b, progress);
            }
            
            if (Al3FFugitiveEletronTime > 4)
                Al3FState = 3;
        } else if (Al3FState == 3) {
            for (int i = 0; i < Al3FObjsThatMustBeRotatedButTheirBonesAreFuckingEverything.Length; i++) {
                if (i == 1 || i == 6) {
                    Al3FObjsThatMustBeRotatedButTheirBonesAreFuckingEverything[i].transform.Rotate(0f, -0.5f, 0f);
                    continue;
                }
                Al3FObjsThatMustBeRotatedButTheirBonesAreFuckingEverything[i].transform.Rotate(0f, 0.5f, 0f);
            }
        }
	}
    
    public override void ObjectWasSelected(SelectableObject obj) {
    }
    
    /// <summary>
    /// Dispatches on the exact triple. A triple that matches no branch only logs. Each NaCl and
    /// Al3F branch rewrites the subtitles, signals, extras and shell colours of its model, so those
    /// steps do not depend on which step came before.
    /// </summary>
    public override void StepWasSelected(int lesson, int part, int step) {
        Debug.Log("Lesson: " + lesson + "; Part: " + part + "; Step: " + step);
        
        if (lesson == 0 && part == 0 && step == 0) {
            // The pattern repeats in every branch: distance and maxDist are both set to the gap
            // between the camera spot and the target, and then the camera is moved. A spot at (0,
            // 0, 10) with the target at the origin gives distance and maxDist of 10.
            cameraHover.distance = (estabCamPos.transform.position - estab.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(estabCamPos);
            
        } else if (lesson == 0 && part == 0 && step == 1) {
            cameraHover.distance = (estabCamPos.transform.position - estab.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(estabCamPos);

        } else if (lesson == 0 && part == 1 && step == 0) {
            
            // Step 0 is the NaCl starting view, with the electron at its initial marker and the
            // model spinning.
            foreach (GameObject go in NaClSubtitle) {
                go.SetActive(true);
            }
                
            foreach (GameObject go in NaClSignal) {
                go.SetActive(false);
            }
            
            foreach (GameObject go in NaClExtra) {
               go.SetActive(false);
            }
            
            // These are the baseline shell colours, and 0.26 is the alpha from which the transfer
            // fade starts.
            foreach (GameObject go in NaClLayerK) {
                go.renderer.material.color = new Color(1f, 0f, 0f, 0.26f);
            }
            
            foreach (GameObject go in NaClLayerL) {
                go.renderer.material.color = new Color(0f, 1f, 0f, 0.26f);
            }
            
            foreach (GameObject go in NaClLayerM) {
                go.renderer.material.color = new Color(0f, 0f, 1f, 0.26f);
            }
            
            cameraHover.distance = (NaClCamViews[0].transform.position - NaCl.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(NaClCamViews[0]);
            
            // The electron is reset to the initial marker, given its starting colour and attached
            // under that marker's parent.
            NaClFugitiveEletron.transform.position = NaClFugitiveEletronInitialTransform.transform.position;
            NaClFugitiveEletron.renderer.material.color = new Color(0.3255f, 0.44f, 0.662f, 1f);
            NaClFugitiveEletron.transform.parent =  NaClFugitiveEletronInitialTransform.transform.parent;
            
            // Sets the spin state but leaves the timer alone; step 1 resets the timer.
            NaClState = 1;
            
        } else if (lesson == 0 && part == 1 && step == 1) {
            
            foreach (GameObject go in NaClSubtitle) {
                go.SetActive(true);
            }
                
            // The signals start fully transparent so that Update can fade them in with progress.
            foreach (GameObject go in NaClSignal) {
                go.SetActive(true);
                go.renderer.material.color = new Color(go.renderer.material.color.r, go.renderer.material.color.g, go.renderer.material.color.b, 0f);
            }
                        
            foreach (GameObject go in NaClExtra) {
               go.SetActive(false);
            }
            
            // All three shell groups get one shared tint for the transfer view.
            foreach (GameObject go in NaClLayerK) {
                go.renderer.material.color = new Color(0.41f, 0.46f, 0.71f, 0.26f);
            }
            
            foreach (GameObject go in NaClLayerL) {
                go.renderer.material.color = new Color(0.41f, 0.46f, 0.71f, 0.26f);
            }
            
            foreach (GameObject go in NaClLayerM) {
                go.renderer.material.color = new Color(0.41f, 0.46f, 0.71f, 0.26f);
            }
            
            cameraHover.distance = (NaClCamViews[0].transform.position - NaCl.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(NaClCamViews[0]);
            
            // The state and the timer change together, and Update starts the transfer on the next
            // frame. Choosing step 1 again restarts it from 0.
            NaClState = 2;
            NaClFugitiveEletronTime = 0;
            
            NaClFugitiveEletron.transform.position = NaClFugitiveEletronInitialTransform.transform.position;
            NaClFugitiveEletron.renderer.material.color = new Color(1f, 0f, 0f, 1f);
            // Assigning transform.parent keeps the world position, and Update sets the world
            // position directly, so the path does not change. After the transfer the electron
            // moves with this parent.
            NaClFugitiveEletron.transform.parent = NaClFugitiveEletronFinalTransform.transform.parent;
            
            // Gives the model a fixed pose at the start of the transfer. State 2 does not spin
            // these objects.
            foreach (GameObject go in NaClObjsThatMustBeRotatedButTheirBonesAreFuckingEverything) {
                go.transform.eulerAngles = new Vector3(0f, 270f, 90f);
            }
            
        } else if (lesson == 0 && part == 1 && step == 2) {
            
            foreach (GameObject go in NaClSubtitle) {
                go.SetActive(true);
            }
                
            // Step 2 shows the end of the transfer at once, without animating it.
            foreach (GameObject go in NaClSignal) {
                go.SetActive(true);
                go.renderer.material.color = new Color(go.renderer.material.color.r, go.renderer.material.color.g, go.renderer.material.color.b, 1f);
            }
                        
            foreach (GameObject go in NaClExtra) {
               go.SetActive(false);
            }
            
            foreach (GameObject go in NaClLayerK) {
                go.renderer.material.color = new Color(1f, 0f, 0f, 0.26f);
            }
            
            foreach (GameObject go in NaClLayerL) {
                go.renderer.material.color = new Color(0f, 1f, 0f, 0.26f);
            }
            
            foreach (GameObject go in NaClLayerM) {
                go.renderer.material.color = new Color(0f, 0f, 1f, 0.26f);
            }
            
            cameraHover.distance = (NaClCamViews[0].transform.position - NaCl.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(NaClCamViews[0]);
            
            
            // The electron is placed at the final marker, where the transfer would have left it.
            NaClFugitiveEletron.transform.position = NaClFugitiveEletronFinalTransform.transform.position;
            NaClFugitiveEletron.renderer.material.color = new Color(1f, 0f, 0f, 1f);
            NaClFugitiveEletron.transform.parent = NaClFugitiveEletronFinalTransform.transform.parent;            
            
            // This is the value Update reaches at progress 1: (1 - 1) * 0.26 = 0.
            NaClLayerM[1].renderer.material.color = new Color(NaClLayerM[1].renderer.material.color.r, NaClLayerM[1].renderer.material.color.g, NaClLayerM[1].renderer.material.color.b, 0f);
            
            
            // Choosing this step during a running transfer stops it, because state 2 is replaced
            // by the spin.
            NaClState = 1;
            
        } else if (lesson == 0 && part == 1 && step == 3) {
            
            // Step 3 repeats the end-of-transfer setup of step 2.
            foreach (GameObject go in NaClSubtitle) {
                go.SetActive(true);
            }
                
            foreach (GameObject go in NaClSignal) {
                go.SetActive(true);
                go.renderer.material.color = new Color(go.renderer.material.color.r, go.renderer.material.color.g, go.renderer.material.color.b, 1f);
            }
                        
            foreach (GameObject go in NaClExtra) {
               go.SetActive(false);
            }
            
            foreach (GameObject go in NaClLayerK) {
                go.renderer.material.color = new Color(1f, 0f, 0f, 0.26f);
            }
            
            foreach (GameObject go in NaClLayerL) {
                go.renderer.material.color = new Color(0f, 1f, 0f, 0.26f);
            }
            
            foreach (GameObject go in NaClLayerM) {
                go.renderer.material.color = new Color(0f, 0f, 1f, 0.26f);
            }
            
            cameraHover.distance = (NaClCamViews[0].transform.position - NaCl.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(NaClCamViews[0]);
            
            NaClFugitiveEletron.transform.position = NaClFugitiveEletronFinalTransform.transform.position;
            NaClFugitiveEletron.renderer.material.color = new Color(1f, 0f, 0f, 1f);
            NaClFugitiveEletron.transform.parent = NaClFugitiveEletronFinalTransform.transform.parent;
            
            NaClLayerM[1].renderer.material.color = new Color(NaClLayerM[1].renderer.material.color.r, NaClLayerM[1].renderer.material.color.g, NaClLayerM[1].renderer.material.color.b, 0f);
            
            
            NaClState = 1;
            
        } else if (lesson == 0 && part == 1 && step == 4) {
            
            // Steps 4 to 7 repeat the NaCl steps 0 to 3 for the Al3F objects, with three electrons
            // instead of one.
            foreach (GameObject go in Al3FSubtitle) {
                go.SetActive(true);
            }
                
            foreach (GameObject go in Al3FSignal) {
                go.SetActive(false);
            }
            
            foreach (GameObject go in Al3FExtra) {
               go.SetActive(false);
            }
            
            foreach (GameObject go in Al3FLayerK) {
                go.renderer.material.color = new Color(1f, 0f, 0f, 0.26f);
            }
            
            foreach (GameObject go in Al3FLayerL) {
                go.renderer.material.color = new Color(0f, 1f, 0f, 0.26f);
            }
            
            foreach (GameObject go in Al3FLayerM) {
                go.renderer.material.color = new Color(0f, 0f, 1f, 0.26f);
            }
            
            cameraHover.distance = (Al3FCamViews[0].transform.position - Al3F.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(Al3FCamViews[0]);
            
            // All three electrons go back to their initial markers, take the starting colour and
            // are attached under the initial parents.
            for (int i = 0; i < 3; i++) {
                Al3FFugitiveEletron[i].transform.position = Al3FFugitiveEletronInitialTransform[i].transform.position;
                Al3FFugitiveEletron[i].renderer.material.color = new Color(0.3255f, 0.44f, 0.662f, 1f);
                Al3FFugitiveEletron[i].transform.parent =  Al3FFugitiveEletronInitialTransform[i].transform.parent;
            }
            
            // NaClState is untouched here, so the NaCl model keeps whatever state it already had.
            Al3FState = 1;
        } else if (lesson == 0 && part == 1 && step == 5) {
            
            foreach (GameObject go in Al3FSubtitle) {
                go.SetActive(true);
            }
                
            // Like step 1 for NaCl, the signals start at alpha 0 and Update fades them in.
            foreach (GameObject go in Al3FSignal) {
                go.SetActive(true);
                go.renderer.material.color = new Color(go.renderer.material.color.r, go.renderer.material.color.g, go.renderer.material.color.b, 0f);
            }
                        
            foreach (GameObject go in Al3FExtra) {
               go.SetActive(false);
            }
            
            foreach (GameObject go in Al3FLayerK) {
                go.renderer.material.color = new Color(0.41f, 0.46f, 0.71f, 0.26f);
            }
            
            foreach (GameObject go in Al3FLayerL) {
                go.renderer.material.color = new Color(0.41f, 0.46f, 0.71f, 0.26f);
            }
            
            foreach (GameObject go in Al3FLayerM) {
                go.renderer.material.color = new Color(0.41f, 0.46f, 0.71f, 0.26f);
            }
            
            cameraHover.distance = (Al3FCamViews[0].transform.position - Al3F.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(Al3FCamViews[0]);
            
            // Starts the Al3F transfer on the next frame, with its timer set back to 0.
            Al3FState = 2;
            Al3FFugitiveEletronTime = 0;
            
            // Each electron is attached under its final marker's parent before the move, keeping
            // its world position.
            for (int i = 0; i < 3; i++) {
                Al3FFugitiveEletron[i].transform.position = Al3FFugitiveEletronInitialTransform[i].transform.position;
                Al3FFugitiveEletron[i].renderer.material.color = new Color(1f, 0f, 0f, 1f);
                Al3FFugitiveEletron[i].transform.parent = Al3FFugitiveEletronFinalTransform[i].transform.parent;            
            }
            
            // All Al3F rotation objects get the same fixed pose, including indices 1 and 6.
            foreach (GameObject go in Al3FObjsThatMustBeRotatedButTheirBonesAreFuckingEverything) {
                go.transform.eulerAngles = new Vector3(0f, 270f, 90f);
            }
            
        } else if (lesson == 0 && part == 1 && step == 6) {
            
            foreach (GameObject go in Al3FSubtitle) {
                go.SetActive(true);
            }
                
            foreach (GameObject go in Al3FSignal) {
                go.SetActive(true);
                go.renderer.material.color = new Color(go.renderer.material.color.r, go.renderer.material.color.g, go.renderer.material.color.b, 1f);
            }
                        
            foreach (GameObject go in Al3FExtra) {
               go.SetActive(false);
            }
            
            foreach (GameObject go in Al3FLayerK) {
                go.renderer.material.color = new Color(1f, 0f, 0f, 0.26f);
            }
            
            foreach (GameObject go in Al3FLayerL) {
                go.renderer.material.color = new Color(0f, 1f, 0f, 0.26f);
            }
            
            foreach (GameObject go in Al3FLayerM) {
                go.renderer.material.color = new Color(0f, 0f, 1f, 0.26f);
            }
            
            cameraHover.distance = (Al3FCamViews[0].transform.position - Al3F.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(Al3FCamViews[0]);
            
            for (int i = 0; i < 3; i++) {
                // Steps 6 and 7 place the electrons at their end positions immediately.
                Al3FFugitiveEletron[i].transform.position = Al3FFugitiveEletronFinalTransform[i].transform.position;
                Al3FFugitiveEletron[i].renderer.material.color = new Color(1f, 0f, 0f, 1f);
                Al3FFugitiveEletron[i].transform.parent = Al3FFugitiveEletronFinalTransform[i].transform.parent;
            }
            
            // Same end alpha as the transfer: (1 - 1) * 0.26 = 0 on Al3FLayerM[0].
            Al3FLayerM[0].renderer.material.color = new Color(Al3FLayerM[0].renderer.material.color.r, Al3FLayerM[0].renderer.material.color.g, Al3FLayerM[0].renderer.material.color.b, 0f);
            
            
            Al3FState = 1;
        } else if (lesson == 0 && part == 1 && step == 7) {
            
            // Step 7 matches step 6 except that all three shell groups use the shared tint instead
            // of red, green and blue.
            foreach (GameObject go in Al3FSubtitle) {
                go.SetActive(true);
            }
                
            foreach (GameObject go in Al3FSignal) {
                go.SetActive(true);
                go.renderer.material.color = new Color(go.renderer.material.color.r, go.renderer.material.color.g, go.renderer.material.color.b, 1f);
            }
                        
            foreach (GameObject go in Al3FExtra) {
               go.SetActive(false);
            }
            
            foreach (GameObject go in Al3FLayerK) {
                go.renderer.material.color = new Color(0.41f, 0.46f, 0.71f, 0.26f);
            }
            
            foreach (GameObject go in Al3FLayerL) {
                go.renderer.material.color = new Color(0.41f, 0.46f, 0.71f, 0.26f);
            }
            
            foreach (GameObject go in Al3FLayerM) {
                go.renderer.material.color = new Color(0.41f, 0.46f, 0.71f, 0.26f);
            }
            
            cameraHover.distance = (Al3FCamViews[0].transform.position - Al3F.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(Al3FCamViews[0]);
            
            
            for (int i = 0; i < 3; i++) {
                Al3FFugitiveEletron[i].transform.position = Al3FFugitiveEletronFinalTransform[i].transform.position;
                Al3FFugitiveEletron[i].renderer.material.color = new Color(1f, 0f, 0f, 1f);
                Al3FFugitiveEletron[i].transform.parent = Al3FFugitiveEletronFinalTransform[i].transform.parent;
            }
            
            Al3FLayerM[0].renderer.material.color = new Color(Al3FLayerM[0].renderer.material.color.r, Al3FLayerM[0].renderer.material.color.g, Al3FLayerM[0].renderer.material.color.b, 0f);
        
        
            Al3FState = 1;
        } 
        
        
        else if (lesson == 0 && part == 2 && step == 0) {            
            // Part 2 drives covalente through its AnimatorControl parts instead of the state
            // machines above.
            cameraHover.distance = (covalenteCamViews[0].transform.position - covalente.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(covalenteCamViews[0]);
            
            // p1 is reparented under parent1 here and in step 2. Step 1 leaves its parent
            // unchanged.
            p1.transform.parent = parent1.transform;
            // "Start" is played at once, and the named part follows at the end of the frame
            // through the coroutine.
            covalente.GetComponent<AnimatorControl>().PlayAnimationPart("Start");
            StartCoroutine(Gambiarra("Loop_inicial"));
            
        } else if (lesson == 0 && part == 2 && step == 1) {
            
            cameraHover.distance = (covalenteCamViews[0].transform.position - covalente.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(covalenteCamViews[0]);
            
            covalente.GetComponent<AnimatorControl>().PlayAnimationPart("Start");
            // The coroutine plays "Ligacao" at the end of this frame, after "Start".
            StartCoroutine(Gambiarra("Ligacao"));
            
        } else if (lesson == 0 && part == 2 && step == 2) {
            
            cameraHover.distance = (covalenteCamViews[0].transform.position - covalente.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(covalenteCamViews[0]);
            
            p1.transform.parent = parent1.transform;
            // Here "End" is played first, and "AnimO" follows at the end of the frame.
            covalente.GetComponent<AnimatorControl>().PlayAnimationPart("End");
            StartCoroutine(Gambiarra("AnimO"));
            
        } else if (lesson == 0 && part == 2 && step == 3) {
            // Switches to covalente2 and its own camera spot. Nothing is played on covalente in
            // this step.
            cameraHover.distance = (covalenteCamViews[1].transform.position - covalente2.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(covalenteCamViews[1]);
            
            covalente2.GetComponent<AnimatorControl>().PlayAnimationPart("Loop");
            
            
        } else if (lesson == 0 && part == 2 && step == 4) {
            
            cameraHover.distance = (covalenteCamViews[0].transform.position - covalente.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(covalenteCamViews[0]);
            
            // ShowOnly and then Focus on covalenteImg1's SelectableObject. GetComponent returns
            // null if that component is missing.
            selectManager.ShowOnly(covalenteImg1.GetComponent<SelectableObject>());
            selectManager.Focus(covalenteImg1.GetComponent<SelectableObject>());
            
        } else if (lesson == 0 && part == 3 && step == 0) {
            // Part 3 steps 0 to 3 all run the same camera move and play the "Loop" part on metal.
            cameraHover.distance = (metalCamViews[0].transform.position - metal.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(metalCamViews[0]);
            
            metal.GetComponent<AnimatorControl>().PlayAnimationPart("Loop");
        } else if (lesson == 0 && part == 3 && step == 1) {
            cameraHover.distance = (metalCamViews[0].transform.position - metal.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(metalCamViews[0]);
            metal.GetComponent<AnimatorControl>().PlayAnimationPart("Loop");
        } else if (lesson == 0 && part == 3 && step == 2) {
            cameraHover.distance = (metalCamViews[0].transform.position - metal.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(metalCamViews[0]);
            
            metal.GetComponent<AnimatorControl>().PlayAnimationPart("Loop");
        } else if (lesson == 0 && part == 3 && step == 3) {
            cameraHover.distance = (metalCamViews[0].transform.position - metal.transform.position).magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(metalCamViews[0]);
            
            metal.GetComponent<AnimatorControl>().PlayAnimationPart("Loop");
        }
    }

    /// <summary>
    /// Plays realAnim on covalente one frame-end after the call, so it follows the part the caller
    /// played directly.
    /// </summary>
    System.Collections.IEnumerator Gambiarra(string realAnim) {
        // Suspends until the current frame has finished rendering before the second part is
        // played.
        yield return new WaitForEndOfFrame();
        covalente.GetComponent<AnimatorControl>().PlayAnimationPart(realAnim);
    }
}
