/*
 * Shows one of several lesson objects at a time: the meiosis cell, the mitosis cell, the
 * chromosome model, the classification board or one of two schematics, all found by name under
 * SceneObjects during Initialize. Which one is shown is held as a Scene value in activeScene, and
 * Update applies it through CorrectActiveObjectsInScene whenever it differs from lastActiveScene.
 * ObjectWasSelected and StepWasSelected set activeScene from a clicked object or from a lesson,
 * part and step, often applying it at once, and also select objects or play named animation parts.
 * Update also turns a click-blocking collider on when the mode changes to Annotation and off when
 * it changes to any other.
 */
using UnityEngine;
using System;

public class DivisaoUniqueManager : UniqueLessonManager {

    /// <summary>
    /// Values are kept as plain ints in activeScene and lastActiveScene; numbering starts at 1, so
    /// none equals the -1 that marks no scene applied yet.
    /// </summary>
    private enum Scene{
        mitose = 1,
        meiose = 2,
        cromossomo = 3,
        classificacao = 4,
        esquemaMitose = 5,
        esquemaMeiose = 6
    }

    private GameObject animalMeioseCameraPos;
    private AnimatorControl animalMeioseAnimCtrl;
    private AnimationState animalMeioseAnimState;
    /// <summary>
    /// ObjectWasSelected also compares clicked object names against this to detect a click on the
    /// meiosis cell.
    /// </summary>
    private String animalMeioseUsedPrefabName = "Biologia_CelulaAnimal_Meiose";
    private int animalMeioseState;
    private float animalMeioseTotalPlayTime;
    private GameObject animalMeiose;

    private SelectableObject esquemaMitose;
    private SelectableObject esquemaMeiose;

    private GameObject animalMitoseCameraPos;
    private AnimatorControl animalMitoseAnimCtrl;
    private AnimationState animalMitoseAnimState;
    private String animalMitoseUsedPrefabName = "Biologia_CelulaAnimal_Mitose";
    private int animalMitoseState;
    private float animalMitoseTotalPlayTime;
    private GameObject animalMitose;

    private GameObject cromossomoCameraPos;
    private SelectableObject cromossomoSelOb;
    private AnimationState cromossomoAnimState;
    /// <summary>
    /// Clicks on the object with this name, or on objects named Centromero or Cromatina, switch to
    /// the chromosome scene.
    /// </summary>
    private String cromossomoUsedPrefabName = "Cromossomo";
    private int cromossomoState;
    private float cromossomoTotalPlayTime;
    private GameObject cromossomo;
    private GameObject centromero;
    private GameObject cromatina;

    private GameObject classificacao;

    private GameObject eucariontesCameraStartPos;

    /// <summary>
    /// Writing this field is enough to change the scene, since Update applies any change on the
    /// next frame.
    /// </summary>
    private int activeScene;
    private int lastActiveScene;
    /// <summary>
    /// Holds the object from the previous ObjectWasSelected call, which tells a fresh selection
    /// from a repeated one.
    /// </summary>
    private SelectableObject lastSelected;

    private GameObject annotatorCollider; // Prevents clicking on stuff when in annotator mode.
    private ModeManager.Mode currentMode;

    /// <summary>
    /// Searches every AnimatorControl under SceneObjects, inactive ones included, for the one named
    /// animalMeioseUsedPrefabName; the last match wins. Such an object must exist, because the
    /// camera-position search below runs on animalMeiose.
    /// </summary>
    private void InitializeAnimalMeiose(){
        animalMeiose = null;
        // Find the animator control for the Cell object.
        AnimatorControl[] animatorControl = GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true);
        foreach(AnimatorControl animator in animatorControl){
            if(animator.name == animalMeioseUsedPrefabName){
                animalMeioseAnimCtrl = animator;
                animalMeiose = animator.gameObject;
            }
        }
        // Find the predefined camera position.
        Transform[] transfCells = animalMeiose.GetComponentsInChildren<Transform>(true);
        foreach(Transform transform in transfCells){
            if(transform.name.Equals("animalMeioseCameraPos")){
                animalMeioseCameraPos = transform.gameObject;
            }
        }
    }

    /// <summary>
    /// Does the same lookup as InitializeAnimalMeiose for the mitosis cell, whose camera position
    /// Initialize uses to place the camera.
    /// </summary>
    private void InitializeAnimalMitose(){
        animalMitose = null;
        // Find the animator control for the Cell object.
        AnimatorControl[] animatorControl = GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true);
        foreach(AnimatorControl animator in animatorControl){
            if(animator.name == animalMitoseUsedPrefabName){
                animalMitoseAnimCtrl = animator;
                animalMitose = animator.gameObject;
            }
        }
        // Find the predefined camera position.
        Transform[] transfCells = animalMitose.GetComponentsInChildren<Transform>(true);
        foreach(Transform transform in transfCells){
            if(transform.name.Equals("animalMitoseCameraPos")){
                animalMitoseCameraPos = transform.gameObject;
            }
        }
    }

    /// <summary>
    /// Makes one pass over every Transform under SceneObjects, inactive ones included, and fills
    /// eight references by exact name. Later matches overwrite earlier ones, and a missing name
    /// leaves its field unset.
    /// </summary>
    private void InitializeCromossomo(){
        // Find the predefined camera position.
        Transform[] transfCromossomo = GameObject.Find("SceneObjects").GetComponentsInChildren<Transform>(true);
        foreach(Transform transform in transfCromossomo){
            if(transform.name == cromossomoUsedPrefabName){
                cromossomoSelOb =  transform.GetComponent<SelectableObject>();
            }
            if(transform.name.Equals("Cromossomo_Mesh")){
                cromossomo =  transform.gameObject;
            }
            if(transform.name.Equals("Centromero")){
                centromero =  transform.gameObject;
            }
            if(transform.name.Equals("cromossomoCameraPos")){
                cromossomoCameraPos = transform.gameObject;
            }
            if(transform.name.Equals("Cromatina")){
                cromatina = transform.gameObject;
            }
            if(transform.name.Equals("ClassificacaoDosCromossomos")){
                classificacao = transform.gameObject;
            }
            if(transform.name.Equals("EsquemaMitose")){
                esquemaMitose = transform.gameObject.GetComponent<SelectableObject>();
            }
            if(transform.name.Equals("EsquemaMeiose")){
                esquemaMeiose = transform.gameObject.GetComponent<SelectableObject>();
            }
        }
    }

    /// <summary>
    /// Activates the objects of one scene and deactivates the other top-level lesson objects; a
    /// value matching no case changes nothing. It leaves the chromosome's mesh, centromere and
    /// chromatin children alone, so the visibility set in ObjectWasSelected survives. Example: 4
    /// (classificacao) activates only the board.
    /// </summary>
    private void CorrectActiveObjectsInScene(int scene){
        switch(scene){
            case (int)Scene.meiose:
                // Clears the selection when the chromosome was the last clicked object, since the
                // chromosome is hidden below.
                if(lastSelected == cromossomoSelOb){
                    selectManager.selected = null;
                }
                animalMitose.SetActive(false);
                animalMeiose.SetActive(true);
                cromossomoSelOb.gameObject.SetActive(false);
                classificacao.SetActive(false);
                esquemaMitose.gameObject.SetActive(false);
                esquemaMeiose.gameObject.SetActive(false);
                break;
            case (int) Scene.mitose:
                if(lastSelected == cromossomoSelOb){
                    selectManager.selected = null;
                }
                animalMitose.SetActive(true);
                animalMeiose.SetActive(false);
                cromossomoSelOb.gameObject.SetActive(false);
                classificacao.SetActive(false);
                esquemaMitose.gameObject.SetActive(false);
                esquemaMeiose.gameObject.SetActive(false);
                selectManager.Select(animalMitose.GetComponent<SelectableObject>());
                break;
            case (int) Scene.cromossomo:
                cromossomoSelOb.gameObject.SetActive(true);
                animalMeiose.SetActive(false);
                animalMitose.SetActive(false);
                classificacao.SetActive(false);
                esquemaMitose.gameObject.SetActive(false);
                esquemaMeiose.gameObject.SetActive(false);
                break;
            case (int) Scene.classificacao:
                cromossomoSelOb.gameObject.SetActive(false);
                animalMeiose.SetActive(false);
                animalMitose.SetActive(false);
                classificacao.SetActive(true);
                esquemaMitose.gameObject.SetActive(false);
                esquemaMeiose.gameObject.SetActive(false);
                break;
            case (int) Scene.esquemaMitose:
                cromossomoSelOb.gameObject.SetActive(false);
                animalMeiose.SetActive(false);
                animalMitose.SetActive(false);
                classificacao.SetActive(false);
                esquemaMitose.gameObject.SetActive(true);
                esquemaMeiose.gameObject.SetActive(false);
                break;
            case (int) Scene.esquemaMeiose:
                cromossomoSelOb.gameObject.SetActive(false);
                animalMeiose.SetActive(false);
                animalMitose.SetActive(false);
                classificacao.SetActive(false);
                esquemaMitose.gameObject.SetActive(false);
                esquemaMeiose.gameObject.SetActive(true);
                break;
        }
        
    }

    /// <summary>
    /// The three lookups must run before the camera is placed, because they set
    /// animalMitoseCameraPos.
    /// </summary>
    protected override void Initialize(){
        // Rename the main menu button to this lesson's specific button.
        GameObject.Find("MainMenuBtn").name = "BiologiaCelularMainBtn";

        InitializeAnimalMeiose();
        InitializeAnimalMitose();
        InitializeCromossomo();

        // GameObject.Find only returns active objects, so the collider is located while active and
        // deactivated afterwards.
        annotatorCollider = GameObject.Find("annotatorCollider");
        annotatorCollider.SetActive(false);
        currentMode = modeManager.GetMode();
        
        // Because -1 matches no Scene value, the first Update shows the mitosis scene.
        lastActiveScene = -1;
        activeScene = (int)Scene.mitose;

        // Uses the camera spot's distance from the world origin as both distance and maxDist; a
        // spot at (0, 3, 4) gives 5 for each.
        cameraHover.distance = animalMitoseCameraPos.transform.position.magnitude;
        cameraHover.maxDist = cameraHover.distance;
        cameraHover.MoveCameraToSpot(animalMitoseCameraPos);
    }

    void Update(){
        if(lastActiveScene != activeScene){
            lastActiveScene = activeScene;
            CorrectActiveObjectsInScene(activeScene);
        }
        // The collider is toggled only when the mode changes, so a mode already active at
        // Initialize has no effect until it changes.
        if(currentMode != modeManager.GetMode()){
            if(modeManager.GetMode() == ModeManager.Mode.Annotation){
                annotatorCollider.SetActive(true);
            }else{
                annotatorCollider.SetActive(false);
            }
            currentMode = modeManager.GetMode();
        }
    }

    /// <summary>
    /// Maps a clicked object to a scene by its name. Clicks on the meiosis or mitosis cell only set
    /// activeScene and leave it to Update, while classification and chromosome clicks apply their
    /// scene at once.
    /// </summary>
    public override void ObjectWasSelected(SelectableObject obj){
        if(obj.name.Equals(classificacao.name)){
            activeScene = (int)Scene.classificacao;
            // lastActiveScene is left as it was here, so Update applies this scene once more on
            // the next frame.
            CorrectActiveObjectsInScene(activeScene);
        }
        if(obj.name == cromossomoUsedPrefabName || obj.name == "Centromero" || obj.name == "Cromatina"){
            activeScene = (int)Scene.cromossomo;
            CorrectActiveObjectsInScene(activeScene);
            // Marking the scene as applied keeps Update from calling CorrectActiveObjectsInScene
            // again next frame.
            lastActiveScene = activeScene;
            // Clicking the chromatin hides the mesh and centromere; clicking either of the other
            // two shows both and hides the chromatin.
            if(obj.name.Equals("Cromatina")){
                cromossomo.SetActive(false);
                centromero.SetActive(false);

            }else{
                cromossomo.SetActive(true);
                centromero.SetActive(true);
                cromatina.SetActive(false);
            }
        }
        if(obj.name == animalMeioseUsedPrefabName){

            activeScene = (int) Scene.meiose;

            // Only a new selection rewinds the animation to its start and pauses it; clicking the
            // same cell again keeps the current position.
            if(lastSelected != obj){
                animalMeioseAnimCtrl.PlayAnimationAtNormalizedTime(0f);
                animalMeioseAnimCtrl.Pause();
            }

        }
        if(obj.name == animalMitoseUsedPrefabName){
            
            activeScene = (int) Scene.mitose;

            if(lastSelected != obj){
                animalMitoseAnimCtrl.PlayAnimationAtNormalizedTime(0f);
                animalMitoseAnimCtrl.Pause();
            }
        }
        // Recorded after every check so the comparisons above still see the previous selection.
        lastSelected = obj;
    }

    /// <summary>
    /// Dispatches on the lesson, part and step indices. Most branches set and apply a scene, select
    /// its object and, for some steps, select a detail or play a named animation part. Scenes
    /// applied here leave lastActiveScene unchanged, so Update reapplies them next frame.
    /// </summary>
    public override void StepWasSelected(int lesson, int part, int step){
        Debug.Log("Lesson: " + lesson + " part: " + part + " step: " + step);

        // Clears earlier highlights, including the colour highlights that lesson 0, part 1, step 4
        // adds.
        selectManager.UnhighlightAll();

        if(lesson == 0 && part == 0){ // Fases da meiose
            activeScene = (int) Scene.meiose;
            CorrectActiveObjectsInScene(activeScene);
            selectManager.Select(animalMeiose.GetComponent<SelectableObject>());
            if(step == 0){ // Intérfase I
            }
            if(step == 1){ // Prófase I
            }
            if(step == 2){ // Metáfase I
            }
            if(step == 3){ // Anáfase I
            }
        }
        if(lesson == 0 && part == 1){
            // Resets the detail view so every step starts with detail hidden; only step 0 turns it
            // back on.
            selectManager.Select(cromossomoSelOb);
            if(cromossomoSelOb.IsShowingDetail())
                cromossomoSelOb.ShowDetail(false);
            activeScene = (int) Scene.cromossomo;
            CorrectActiveObjectsInScene(activeScene);
            if(step == 0){ // Cromossomo simples
                cromossomoSelOb.ShowDetail(true);
            }
            if(step == 1){ // Cromatina
                selectManager.Select(cromatina.GetComponent<SelectableObject>());
            }
            if(step == 2){ // Cromossomos homólogos
            }
            if(step == 3){ // Centrômero
                foreach(SelectableObject selOb in cromossomoSelOb.GetComponentsInChildren<SelectableObject>()){
                    if(selOb.name == "Centromero"){
                        selectManager.Select(selOb);
                    }
                }
            }
            if(step == 4){
                selectManager.Select(classificacao.GetComponent<SelectableObject>());
                // Highlights the four chromosome models, each found by name, in four different
                // colours at the same time.
                selectManager.HighlightMultiple(GameObject.Find("Biologia_DNA_Cromossomo_1Metacentrico").GetComponent<SelectableObject>(), "blue");
                selectManager.HighlightMultiple(GameObject.Find("Biologia_DNA_Cromossomo_2submetacentrico").GetComponent<SelectableObject>(), "red");
                selectManager.HighlightMultiple(GameObject.Find("Biologia_DNA_Cromossomo_3Acrocentrico").GetComponent<SelectableObject>(), "yellow");
                selectManager.HighlightMultiple(GameObject.Find("Biologia_DNA_Cromossomo_4Telocentrico").GetComponent<SelectableObject>(), "green");
            }
            if(step == 5){ // Eucariontes
            }
            if(step == 6){ // Procariontes
            }
        }
        if(lesson == 0 && part == 2){ // Diferenças entre Meiose e Mitose
            // The meiosis scene and selection apply first; steps 0 and 1 then replace them with a
            // schematic, while other steps keep the cell.
            activeScene = (int) Scene.meiose;
            CorrectActiveObjectsInScene(activeScene);
            selectManager.Select(animalMeiose.GetComponent<SelectableObject>());
            if(step == 0){
                activeScene = (int) Scene.esquemaMitose;
                CorrectActiveObjectsInScene(activeScene);
                selectManager.Select(esquemaMitose);
            }
            if(step == 1){
                activeScene = (int) Scene.esquemaMeiose;
                CorrectActiveObjectsInScene(activeScene);
                selectManager.Select(esquemaMeiose);
            }
        }

        if(lesson == 1 && part == 0){ // Fases da mitose
            activeScene = (int)Scene.mitose;
            CorrectActiveObjectsInScene(activeScene);
            selectManager.Select(animalMitose.GetComponent<SelectableObject>());
            if(step == 0){ // Intérfase
            }
            if(step == 1){ // Prófase
                // Part names are passed to the mitosis cell's AnimatorControl as plain strings.
                animalMitoseAnimCtrl.PlayAnimationPart("Profase");
            }
            if(step == 2){ // Metáfase
                animalMitoseAnimCtrl.PlayAnimationPart("Metafase");
            }
            if(step == 3){ // Anáfase
                animalMitoseAnimCtrl.PlayAnimationPart("Anafase");
            }
            if(step == 4){ // Telófase
                animalMitoseAnimCtrl.PlayAnimationPart("Telofase");
            }
        }
        if(lesson == 1 && part == 1){ // Citocinese
            activeScene = (int) Scene.meiose;
            CorrectActiveObjectsInScene(activeScene);
            // Step 0 plays the CitocineseI part, while step 1 only focuses the cell.
            if(step == 0){ // Imagem sem descrição
                selectManager.Select(animalMeiose.GetComponent<SelectableObject>());
                animalMeioseAnimCtrl.PlayAnimationPart("CitocineseI");
            }
            if(step == 1){ // Texto explicando citocinese I
                selectManager.Focus(animalMeiose.GetComponent<SelectableObject>());
            }
        }

        if(lesson == 2 && part == 0 && step == 0){ // Conceito
            activeScene = (int) Scene.meiose;
            CorrectActiveObjectsInScene(activeScene);
            selectManager.Select(animalMeiose.GetComponent<SelectableObject>());
        }

        if(lesson == 2 && part == 1 && step == 0){ //Interfase
        }

        if(lesson == 2 && part == 2){
            activeScene = (int) Scene.meiose;
            CorrectActiveObjectsInScene(activeScene);
            selectManager.Select(animalMeiose.GetComponent<SelectableObject>());
            // Step 0 rewinds and pauses the animation, as a fresh click does in ObjectWasSelected;
            // steps 5 and 6 both play MetafaseI.
            if (step == 0){
                animalMeioseAnimCtrl.PlayAnimationAtNormalizedTime(0f);
                animalMeioseAnimCtrl.Pause();
            }
            if(step == 1){ // Leptóteno
                animalMeioseAnimCtrl.PlayAnimationPart("Leptoteno");
            }
            if(step == 2){ // Zigóteno
                animalMeioseAnimCtrl.PlayAnimationPart("Zigoteno");
            }
            if(step == 3){ // Paquíteno
                animalMeioseAnimCtrl.PlayAnimationPart("Paquiteno");
            }
            if(step == 4){ // Diplóteno
                animalMeioseAnimCtrl.PlayAnimationPart("Diploteno");
            }
            if(step == 5){ // Metáfase I
                animalMeioseAnimCtrl.PlayAnimationPart("MetafaseI");
            }
            if(step == 6){
                animalMeioseAnimCtrl.PlayAnimationPart("MetafaseI");
            }
            if(step == 7){ // Anáfase I
                animalMeioseAnimCtrl.PlayAnimationPart("AnafaseI");
            }
            if(step == 8){ // Telófase I
                animalMeioseAnimCtrl.PlayAnimationPart("TelofaseI");
            }
            if(step == 9){ // CitocineseI
                animalMeioseAnimCtrl.PlayAnimationPart("CitocineseI");
            }
        }

        if(lesson == 2 && part == 3){ // MEIOSE II
            activeScene = (int) Scene.meiose;
            CorrectActiveObjectsInScene(activeScene);
            selectManager.Select(animalMeiose.GetComponent<SelectableObject>());
            // Only step 0 plays a part; other steps just show and select the meiosis cell.
            if (step == 0)
            {
                animalMeioseAnimCtrl.PlayAnimationPart("MeioseII");
            }
        }
    }
}
