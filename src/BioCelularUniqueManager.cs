/*
 * Drives a 3D cell-biology lesson by switching between several cell models and arranging the
 * camera, visible objects, highlights and animation menu for each lesson step or clicked object.
 * Initialize finds the digestion, plant and bacteria models and their camera anchors once, and
 * every later method assumes those lookups succeeded. The shared activeScene value is set by
 * object clicks and lesson steps. Update compares it with lastActiveScene each frame so that the
 * show/hide logic runs only once per change. StepWasSelected clears all highlights and then
 * applies a fixed selection and highlight set for each lesson/part/step combination, looking up
 * parts by their GameObject names.
 */
using UnityEngine;
using System;

public class BioCelularUniqueManager : UniqueLessonManager
{
    /// <summary>
    /// Scene ids start at 1 so that 0 can mean "no scene change" in CorrectActiveScene and
    /// ObjectWasSelected, and -1 in lastActiveScene can mean "nothing applied yet".
    /// </summary>
    enum Scene
    {
        all = 1,
        mitose = 2,
        meiose = 3,
        digestao = 4,
        vegetal = 5,
        bacteria = 6,
        eucariontes = 7,
        tiposDeCelulas = 8
    };

	/// <summary>
	/// Camera anchors are used by CorrectCamera, which takes each anchor's world position as the
	/// orbit distance for that scene.
	/// </summary>
	GameObject cameraStartPos;
	GameObject eucariontesCameraStartPos;

    /// <summary>
    /// activeScene is the wanted scene and lastActiveScene is the last one applied to object
    /// visibility; Update copies one to the other when they differ.
    /// </summary>
    int activeScene;
    int lastActiveScene;

    /// <summary>
    /// Holds the object whose detail view may still be open, so that selecting a different object
    /// can close it and clear the old highlights.
    /// </summary>
    SelectableObject lastSelected;

	//========Digestão==========
	GameObject animalDigestaoCameraPos;
	/// <summary>
	/// Set by InitializeAnimalDigestao to the AnimatorControl whose GameObject is named by
	/// animalDigestaoUsedPrefabName; digestaoUpdate and the lysosome lesson steps both read its
	/// playback state.
	/// </summary>
	AnimatorControl animalDigestaoAnimCtrl;
	GameObject animalDigestao;
    /// <summary>
    /// The child named "Capsule007" inside the digestion model; it is toggled each frame while the
    /// digestion scene is active.
    /// </summary>
    GameObject comida;
	Vector3 originalComidaScale;
    /// <summary>
    /// These name strings serve as search keys at start-up and as parent-name checks in GetParent
    /// and CorrectActiveScene, so each must match the hierarchy name exactly.
    /// </summary>
    string animalDigestaoUsedPrefabName = "CelulaAnimalDigestao";

	//========Bacteria==========
    GameObject bacteriaCameraPos;
    AnimatorControl bacteriaAnimCtrl;
    int bacteriaState;
    GameObject bacteria;
    string bacteriaUsedPrefabName = "bacteria";


	//========Vegetal=============
    GameObject vegetalCameraPos;
    int vegetalState;
    float vegetalTotalPlayTime;
    GameObject vegetal;
    string vegetalUsedPrefabName = "CelulaVegetal";

	//==========Eucariontes=============
	GameObject eucariontes; 
	/// <summary>
	/// Both are found by name in Initialize, so they must be active at that moment; GameObject.Find
	/// skips inactive objects.
	/// </summary>
	GameObject tiposDeCelulas;


    /// <summary>
    /// Finds the digestion cell model, its camera anchor and the food object; the scene must
    /// contain a "SceneObjects" root with that model under it, or the dereferences that follow will
    /// fail.
    /// </summary>
    private void InitializeAnimalDigestao()
    {
        animalDigestao = null;

        // Passing true includes inactive children, so the model is found even when it is hidden;
        // if several controls share the name, the last one in hierarchy order wins.
        AnimatorControl[] allanimatorControls = GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true);
        foreach(AnimatorControl itraAnimCtrl in allanimatorControls)
        {
            if (itraAnimCtrl.name == animalDigestaoUsedPrefabName)
            {
                animalDigestaoAnimCtrl = itraAnimCtrl;
                animalDigestao = itraAnimCtrl.gameObject;
            }
        }

        // Searches the model's own subtree, inactive parts included, so the anchor and food object
        // are found even while hidden.
        Transform[] allObjectTransfotrms = animalDigestao.GetComponentsInChildren<Transform>(true);
        foreach(Transform dummyTransform in allObjectTransfotrms)
        {
            if (dummyTransform.name.Equals("animalDigestaoCameraPos"))
            {
                animalDigestaoCameraPos = dummyTransform.gameObject;
            }
            if (dummyTransform.name.Equals("Capsule007"))
            {
                comida = dummyTransform.gameObject;
            }
        }
        // The food starts hidden; from then on digestaoUpdate alone decides whether it is visible.
        comida.SetActive(false);
    }
	/// <summary>
	/// Called every frame from Update, but only while activeScene is digestao.
	/// </summary>
	private void digestaoUpdate()
	{
        // Shows the food only while the animation is playing and has moved past time 0. A playing
        // clip still sitting at time 0, or a stopped one, keeps it hidden.
        if (animalDigestaoAnimCtrl.IsPlaying() && animalDigestaoAnimCtrl.GetCurrentAnimationTime() != 0f)
        {
            comida.SetActive(true);
        }
        else
        {
            comida.SetActive(false);
        }

	}
    /// <summary>
    /// Finds the bacteria model, sets its animation to loop back and forth, and finds its camera
    /// anchor.
    /// </summary>
    private void InitializeBacteria()
    {
        bacteria = null;

        AnimatorControl[] allanimatorControls = GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true);
        foreach (AnimatorControl itraAnimCtrl in allanimatorControls)
        {
            if (itraAnimCtrl.name == bacteriaUsedPrefabName)
            {
                bacteriaAnimCtrl = itraAnimCtrl;
                bacteria = itraAnimCtrl.gameObject;
            }
        }
        // The clip is started so that currentAnimation() has a clip whose wrap mode can be set to
        // PingPong. It is then stopped, so the bacteria stays still until the tiposDeCelulas scene
        // or a bacteria lesson step calls Play.
        bacteriaAnimCtrl.Play();
        bacteriaAnimCtrl.currentAnimation().wrapMode = WrapMode.PingPong;
        bacteriaAnimCtrl.Stop();

        // The anchor is matched on the child's GameObject name, searching inactive children too.
        Transform[] allObjectTransfotrms = bacteria.GetComponentsInChildren<Transform>(true);
        foreach (Transform dummyTransform in allObjectTransfotrms)
        {
            if (dummyTransform.gameObject.name.Equals("bacteriaCameraPos"))
            {
                bacteriaCameraPos = dummyTransform.gameObject;
            }
        }
    }
    /// <summary>
    /// Same lookup pattern as the other models, except that only the GameObject and its camera
    /// anchor are kept, because the plant model's animation is never driven here.
    /// </summary>
    private void InitializeVegetal()
    {
        vegetal = null;

        AnimatorControl[] allanimatorControls = GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true);

        foreach (AnimatorControl itraAnimCtrl in allanimatorControls)
        {
            if (itraAnimCtrl.name == vegetalUsedPrefabName)
            {
                vegetal = itraAnimCtrl.gameObject;
            }
        }

        Transform[] allObjectTransfotrms = vegetal.GetComponentsInChildren<Transform>(true);
        foreach (Transform dummyTransform in allObjectTransfotrms)
        {
            if (dummyTransform.name.Equals("vegetalCameraPos"))
            {
                vegetalCameraPos = dummyTransform.gameObject;
            }
        }
    }
    /// <summary>
    /// Shows and hides the three cell models to suit a scene and sets the animation menu for it.
    /// Scene ids with no case here, such as mitose, meiose or 0, leave everything as it is.
    /// </summary>
    private void CorrectActiveObjectsInScene(int scene)
    {
        switch (scene)
        {
            case (int)Scene.all:
                animalDigestao.SetActive(true);
                vegetal.SetActive(true);
                bacteria.SetActive(true);
                break;
            case (int)Scene.bacteria:
                animalDigestao.SetActive(false);
                vegetal.SetActive(false);
                bacteria.SetActive(true);
                // The bacteria scene hides the menu through HideAnimationMenu, while the vegetal,
                // eucariontes and tiposDeCelulas cases deactivate animMenu directly.
                animationManager.HideAnimationMenu();
                break;
            case (int)Scene.digestao:
                animalDigestao.SetActive(true);
                vegetal.SetActive(false);
                bacteria.SetActive(false);
                // Digestion is the only scene that binds the animation menu to a model's animation
                // control.
                animationManager.ShowAnimationMenu(animalDigestaoAnimCtrl);
                break;
            case (int)Scene.vegetal:
                animalDigestao.SetActive(false);
                vegetal.SetActive(true);
                bacteria.SetActive(false);
                animationManager.animMenu.SetActive(false);
                break;
            case (int)Scene.eucariontes:
                animalDigestao.SetActive(true);
                vegetal.SetActive(true);
                bacteria.SetActive(false);
                animationManager.animMenu.SetActive(false);
                break;
            case (int)Scene.tiposDeCelulas:
                animalDigestao.SetActive(false);
                vegetal.SetActive(true);
                bacteria.SetActive(true);
                animationManager.animMenu.SetActive(false);
        		// The bacteria animation restarts in its PingPong loop each time this scene is
        		// applied.
        		bacteriaAnimCtrl.Play();
                break;

        }
    }
    /// <summary>
    /// Moves the orbit camera to a scene's anchor and sets the orbit limits from that anchor. Scene
    /// ids without a case leave the camera untouched.
    /// </summary>
    private void CorrectCamera(int scene)
    {
        switch (scene)
        {
            case (int)Scene.all:
                // distance is the anchor's distance from the world origin, and maxDist allows 50%
                // more. For example, an anchor at (3, 4, 0) gives distance 5 and maxDist 7.5.
                cameraHover.distance = cameraStartPos.transform.position.magnitude;
                cameraHover.maxDist = cameraHover.distance * 1.5f;
                cameraHover.MoveCameraToSpot(cameraStartPos);
                break;
            case (int)Scene.eucariontes:
                cameraHover.distance = eucariontesCameraStartPos.transform.position.magnitude;
                cameraHover.maxDist = cameraHover.distance * 1.5f;
                cameraHover.MoveCameraToSpot(eucariontesCameraStartPos);
                break;
            case (int)Scene.bacteria:
                cameraHover.distance = bacteriaCameraPos.transform.position.magnitude;
                cameraHover.maxDist = cameraHover.distance * 1.5f;
                cameraHover.MoveCameraToSpot(bacteriaCameraPos);
                break;
            case (int)Scene.digestao:
                cameraHover.distance = animalDigestaoCameraPos.transform.position.magnitude;
                cameraHover.maxDist = cameraHover.distance * 1.5f;
                cameraHover.MoveCameraToSpot(animalDigestaoCameraPos);
                break;
            case (int)Scene.vegetal:
                cameraHover.distance = vegetalCameraPos.transform.position.magnitude;
                cameraHover.maxDist = cameraHover.distance * 1.5f;
                cameraHover.MoveCameraToSpot(vegetalCameraPos);
                break;
        }
    }
    /// <summary>
    /// Runs the one-time setup. The three model lookups must finish before Update first calls
    /// CorrectActiveObjectsInScene, because that method dereferences all three models without
    /// checks.
    /// </summary>
    protected override void Initialize()
    {
        // The menu button is renamed, so any later GameObject.Find("MainMenuBtn") will no longer
        // find it.
        GameObject.Find("MainMenuBtn").name = "BiologiaCelularMainBtn";

		InitializeAnimalDigestao ();
        InitializeVegetal();
        InitializeBacteria();
        cameraStartPos = GameObject.Find("CameraStartPos");

		tiposDeCelulas = GameObject.Find ("TiposDeCelulas");
		eucariontes = GameObject.Find ("Eucariontes");

        // The lesson opens in the digestion scene. Setting lastActiveScene to -1, which is no
        // Scene id, makes the first Update apply that scene's visibility.
        activeScene = (int)Scene.digestao;
        lastActiveScene = -1;
    }
    /// <summary>
    /// Per-frame driver: it keeps the food visibility in step with the digestion animation, and it
    /// applies visibility only on the frame where activeScene has changed.
    /// </summary>
    void Update()
    {
		// This runs before the change check, so on the frame the scene switches to digestao the
		// food is updated before the models are shown.
		if (activeScene == (int)Scene.digestao) 
		{
			digestaoUpdate ();
		}
        // Scene changes requested in ObjectWasSelected or StepWasSelected are caught here on the
        // next frame, unless those methods have already applied the change directly.
        if (lastActiveScene != activeScene)
        {
            lastActiveScene = activeScene;
            CorrectActiveObjectsInScene(activeScene);
        }
    }
    //Faz o GameObject obj, que pode ser todo objeto selecionável do SceneObjetcs de BioCelular, ser colocado em seu menu pai
    GameObject GetParent(GameObject obj)
    {

		//Usado para que o objeto TiposDeCelulas possa ser colocado no RootMenu (como não é filho direto de SceneObjects, não foi indexado no for de igualar se seu pai fosse SceneObjets).
		if (obj.name.Equals ("TiposDeCelulas")) 
		{
			// Returns the cached object found in Initialize, not obj itself, though both carry the
			// same name.
			return tiposDeCelulas;
		}
        // se o objeto pai é SceneObjects, ele é o rootMenu
        //se o nome do pai igual ao prefab sendo mostrado, o determinado menu vai como pai
        // se nenhum dos casos anteriores, ele recursivamente se reitera ao pai de seu pai.
        if (obj.name.Equals("SceneObjects"))
        {
            // Reaching the root means obj lies outside any model menu; callers receive null.
            return null;
        }
        // Top-level items and direct children of "Biologia_Celula_Bacteria" count as their own
        // menu. For example, a child of SceneObjects named "CelulaVegetal" returns itself.
        if (obj.transform.parent.name.Equals("SceneObjects") || obj.transform.parent.name.Equals("Biologia_Celula_Bacteria"))
        {
            return obj;
        }
		// A part whose parent carries a model's name is mapped to that model's cached object, so
		// CorrectActiveScene can match it by name.
		if (obj.transform.parent.name.Equals(bacteriaUsedPrefabName))
        {
            return bacteria;
        }
		if (obj.transform.parent.name.Equals(animalDigestaoUsedPrefabName))
        {
            return animalDigestao;
        }
		if (obj.transform.parent.name.Equals(vegetalUsedPrefabName))
        {
            return vegetal;
        }

		// Otherwise the search climbs one level. For example, a part two levels below
		// "CelulaVegetal" recurses once, then hits the check above and returns vegetal.
		return GetParent(obj.transform.parent.gameObject);
    }
    /// <summary>
    /// Maps a menu object from GetParent to a Scene id by name. Because each cached model was found
    /// by the same name string, vegetal maps to Scene.vegetal (5).
    /// </summary>
    int CorrectActiveScene(GameObject obj)
    {
		if (obj.transform.name.Equals(bacteriaUsedPrefabName))
            return (int)Scene.bacteria;
		if (obj.transform.name.Equals(animalDigestaoUsedPrefabName))
            return (int)Scene.digestao;
		if (obj.transform.name.Equals(vegetalUsedPrefabName))
            return (int)Scene.vegetal;
        if (obj.name.Equals("TiposDeCelulas"))
        {
            return (int)Scene.tiposDeCelulas;
        }
        // 0 tells ObjectWasSelected to keep the current scene.
        return 0;
    }
    /// <summary>
    /// Reacts to a click on a selectable object: it switches the scene to the clicked part's model,
    /// opens details or highlights for a few named parts, and closes the previous selection when a
    /// different object is picked.
    /// </summary>
    public override void ObjectWasSelected(SelectableObject obj)
    {

        if (obj == null) return;

        // The scene change only takes effect on the next Update, except in the three cases further
        // down that apply visibility directly.
        GameObject parent = GetParent(obj.gameObject);
        int tmp = CorrectActiveScene(parent);
        if (tmp != 0)
        {
            activeScene = tmp;
        }
        // Annotation objects can still change the scene, but they skip the detail, highlight and
        // last-selected handling below.
        if (obj.name.StartsWith("Annotation"))
        {
            return;
        }

		//aumenta a camera para os detalhes de cada determinado objeto.
		if (obj.gameObject.name == "Biologia_celula_vegetal_Cloroplasto_SelOb") {
			obj.ShowDetail (true);
		}
		if (obj.gameObject.name == "Biologia_celula_vegetal_Mitocondria_SelOb") {
			obj.ShowDetail (true);
		}

		if (obj.gameObject.name == "Biologia_celula_vegetal_Peroxisomo") {
			obj.Highlight (true, "green");
		}

		if (obj.gameObject.name == "Biologia_celula_vegetal_Ribosomo") {
			obj.Highlight (true, "red");
		}
		if (obj.gameObject.name == "Centriolo") {
			obj.Highlight (true, "brown");
		}


		// Clicking a whole model by name sets its scene and applies visibility at once, rather
		// than waiting for Update; Update then sees the scenes match and does nothing more.
		if (obj.gameObject.name.Equals(animalDigestao.name))
        {
            activeScene = (int)Scene.digestao;
            CorrectActiveObjectsInScene(activeScene);
        }

		if (obj.gameObject.name.Equals (vegetal.name)) 
		{
			activeScene = (int)Scene.vegetal;
            CorrectActiveObjectsInScene(activeScene);
        }

		if (obj.gameObject.name.Equals("Eucariontes"))
        {
            activeScene = (int)Scene.eucariontes;
            CorrectActiveObjectsInScene(activeScene);
        }

        // The UnityEngine.Object bool conversion is false for both null and destroyed objects, so
        // the first selection is recorded here.
        if (lastSelected == false)
        {
            lastSelected = obj;
        }

        // On a switch to a different object, the previous detail view is closed and every
        // highlight is cleared before the new object is recorded. Reselecting the same object
        // changes nothing.
        if (lastSelected != obj && lastSelected)
        {
            lastSelected.ShowDetail(false);
            selectManager.UnhighlightAll();
            lastSelected = obj;
        }
    }
    /// <summary>
    /// Sets up the 3D view for one lesson step. Each lesson/part/step combination has its own
    /// block, and the blocks are independent ifs that each select a model or part and add coloured
    /// highlights.
    /// </summary>
    public override void StepWasSelected(int lesson, int part, int step)
    {
        Debug.Log("Lesson: " + lesson + " part: " + part + " step: " + step);
        // Every step starts from a state with no highlights, so each block only adds the
        // highlights it needs.
        selectManager.UnhighlightAll();
        // Lesson 0 part 0 step 1 switches to the tiposDeCelulas scene, restarts the bacteria
        // animation and highlights two objects found by name, which must be active for
        // GameObject.Find to return them.
        if (lesson == 0 && part == 0)
        {
            if (step == 0)
            {
                selectManager.Select(animalDigestao.GetComponent<SelectableObject>());
            }
            if (step == 1)
            {
				selectManager.Select (tiposDeCelulas.GetComponent<SelectableObject> ());
				activeScene = (int)Scene.tiposDeCelulas;
		    	CorrectActiveObjectsInScene(activeScene);
                selectManager.HighlightMultiple(tiposDeCelulas.GetComponent<SelectableObject>(), "blue");

                GameObject g = GameObject.Find("HighlightMembrana");
                if (g == null) print("Hey");
                selectManager.HighlightMultiple(GameObject.Find("HighlightMembrana").GetComponent<SelectableObject>(), "red");
				bacteriaAnimCtrl.Play();
                animationManager.HideAnimationMenu();

            }
        }
        if (lesson == 1 && part == 0 && step == 0)
        {
            selectManager.Select(bacteria.GetComponent<SelectableObject>());
            bacteriaAnimCtrl.Play();
            animationManager.HideAnimationMenu();
        }

        if (lesson == 1 && part == 1 && step == 0)
        {
            selectManager.Select(bacteria.GetComponent<SelectableObject>());
            selectManager.HighlightMultiple(GameObject.Find("camadaInterna").GetComponent<SelectableObject>(), "yellow");
            selectManager.HighlightMultiple(GameObject.Find("CitoplasmaBac").GetComponent<SelectableObject>(), "brown");
            // The highlight meshes are found by exact child name, and their alpha is lowered after
            // HighlightMultiple has run.
            Color c;
            foreach (MeshRenderer mR in GameObject.Find("CitoplasmaBac").GetComponentsInChildren<MeshRenderer>())
            {
                if (mR.name.Equals("CitoplasmaBacMeshHighlight"))
                {
                    c = mR.sharedMaterial.color;
                    // Alpha becomes 90/255, about 0.35. Because sharedMaterial is changed, every
                    // renderer that uses the same material is affected as well.
                    c.a = 90.0f / 255.0f;
                    mR.sharedMaterial.color = c;
                }
            }
            selectManager.HighlightMultiple(GameObject.Find("CamadaExterna").GetComponent<SelectableObject>(), "blue");
            foreach (MeshRenderer mR in GameObject.Find("CamadaExterna").GetComponentsInChildren<MeshRenderer>())
            {
                if (mR.name.Equals("Camada_externaHighlight"))
                {
                    c = mR.sharedMaterial.color;
                    // A fainter alpha, 24/255 or about 0.09, keeps the outer layer see-through so
                    // the inner highlights remain visible.
                    c.a = 24.0f / 255.0f;
                    mR.sharedMaterial.color = c;
                }
            }

            selectManager.HighlightMultiple(GameObject.Find("RibossomosBacteria").GetComponent<SelectableObject>(), "red");
            selectManager.HighlightMultiple(GameObject.Find("Flagelo_SelOb").GetComponent<SelectableObject>(), "green");
        }
        if (lesson == 1 && part == 2)
        {
            if (step == 0)
            {
                selectManager.Select(bacteria.GetComponent<SelectableObject>());
                selectManager.HighlightMultiple(GameObject.Find("CamadaExterna").GetComponent<SelectableObject>(), "blue");
            }
            if (step == 1)
            {
                selectManager.Select(bacteria.GetComponent<SelectableObject>());
            }
        }
		// In lesson 2 the shared selection and highlights for each part are set before the step
		// checks, so every step in that part gets the same view.
		if (lesson == 2 && part == 0) 
		{
            selectManager.Select(bacteria.GetComponent<SelectableObject>());
            selectManager.HighlightMultiple(GameObject.Find("CamadaExterna").GetComponent<SelectableObject>(), "blue");
			if (step == 0) 
			{
			}
			if (step == 1) 
			{
			}
			if (step == 2) 
			{
			}
			if (step == 3) 
			{
			}
		}

		if (lesson == 2 && part == 1) 
		{
            selectManager.Select(bacteria.GetComponent<SelectableObject>());
            selectManager.HighlightMultiple(GameObject.Find("CamadaExterna").GetComponent<SelectableObject>(), "blue");
			if (step == 0) 
			{

			}
			if (step == 1) 
			{

			}
			if (step == 2) 
			{

			}
			if (step == 3) 
			{

			}
			if (step == 4) 
			{

			}
			if (step == 5) 
			{

			}
			if (step == 6) 
			{

			}
		}
		if (lesson == 2 && part == 2) 
		{
            selectManager.Select(bacteria.GetComponent<SelectableObject>());
			if (step == 0) 
			{
				selectManager.HighlightMultiple(GameObject.Find("CamadaExterna").GetComponent<SelectableObject>(), "blue");
			}
		}
		if (lesson == 2 && part == 3) 
		{
            selectManager.Select(bacteria.GetComponent<SelectableObject>());
            selectManager.HighlightMultiple(GameObject.Find("RibossomosBacteria").GetComponent<SelectableObject>(), "red");
			if (step == 0) 
			{

			}
		}
		if (lesson == 2 && part == 4) 
		{
            selectManager.Select(bacteria.GetComponent<SelectableObject>());
			if (step == 0) 
			{

			}
			if (step == 1) 
			{

			}
		}
		if (lesson == 2 && part == 5) 
		{
            selectManager.Select(bacteria.GetComponent<SelectableObject>());
            selectManager.HighlightMultiple(GameObject.Find("CamadaExterna").GetComponent<SelectableObject>(), "blue");
			if (step == 0) 
			{

			}
			if (step == 1) 
			{

			}
		}
		if (lesson == 2 && part == 6) 
		{
            selectManager.Select(bacteria.GetComponent<SelectableObject>());
            selectManager.HighlightMultiple(GameObject.Find("Flagelo_SelOb").GetComponent<SelectableObject>(), "green");
			if (step == 0) 
			{

			}
		}
		if (lesson == 2 && part == 7) 
		{
            selectManager.Select(bacteria.GetComponent<SelectableObject>());
			if (step == 0) 
			{
			}
		}
		// Step 0 switches to eucariontes, which shows the animal and plant cells together. It then
		// pairs matching parts of the two cells in the same colour: nuclei blue, ribosomes red,
		// membrane/cytoplasm green.
		if (lesson == 3 && part == 0) 
		{
            selectManager.Select(animalDigestao.GetComponent<SelectableObject>());
			if (step == 0) 
			{
				activeScene = (int)Scene.eucariontes;
				CorrectActiveObjectsInScene (activeScene);
				selectManager.Select (eucariontes.GetComponent<SelectableObject> ());
                selectManager.HighlightMultiple(GameObject.Find("NucleoAnimal").GetComponent<SelectableObject>(), "blue");
                selectManager.HighlightMultiple(GameObject.Find("Biologia_celula_vegetal_Nucleo").GetComponent<SelectableObject>(), "blue");
                selectManager.HighlightMultiple(GameObject.Find("RibossomosAnimal").GetComponent<SelectableObject>(), "red");
                selectManager.HighlightMultiple(GameObject.Find("Biologia_celula_vegetal_Ribosomo").GetComponent<SelectableObject>(), "red");
                selectManager.HighlightMultiple(GameObject.Find("MembranaAnimal").GetComponent<SelectableObject>(), "green");
                selectManager.HighlightMultiple(GameObject.Find("Biologia_celula_vegetal_Citoplasma").GetComponent<SelectableObject>(), "green");
            }
        }

		// In lesson 4 part 0, steps 0 to 2 highlight the nucleus, step 3 the nucleolus, and steps
		// 4 and 5 the nucleolus and chromatin.
		if (lesson == 4 && part == 0) 
		{
            selectManager.Select(animalDigestao.GetComponent<SelectableObject>());
            if (step == 0) 
			{
                selectManager.HighlightMultiple(GameObject.Find("NucleoAnimal").GetComponent<SelectableObject>(), "blue");
			}
			if (step == 1) 
			{
                selectManager.HighlightMultiple(GameObject.Find("NucleoAnimal").GetComponent<SelectableObject>(), "blue");
			}
			if (step == 3) 
			{
                selectManager.HighlightMultiple(GameObject.Find("NucleoloAnimal").GetComponent<SelectableObject>(), "green");
			}
			if (step == 2) 
			{
                selectManager.HighlightMultiple(GameObject.Find("NucleoAnimal").GetComponent<SelectableObject>(), "blue");
			}
			if (step == 4) 
			{
                selectManager.HighlightMultiple(GameObject.Find("NucleoloAnimal").GetComponent<SelectableObject>(), "green");
                selectManager.HighlightMultiple(GameObject.Find("CromatinaAnimal").GetComponent<SelectableObject>(), "red");
			}
			if (step == 5) 
			{
                selectManager.HighlightMultiple(GameObject.Find("NucleoloAnimal").GetComponent<SelectableObject>(), "green");
                selectManager.HighlightMultiple(GameObject.Find("CromatinaAnimal").GetComponent<SelectableObject>(), "red");
			}
		}

		if (lesson == 4 && part == 1) 
		{
            selectManager.Select(animalDigestao.GetComponent<SelectableObject>());
            selectManager.HighlightMultiple(GameObject.Find("MembranaAnimal").GetComponent<SelectableObject>(), "green");
			if (step == 0) 
			{

			}
			if (step == 1) 
			{

			}
		}
		if (lesson == 4 && part == 2 && step == 0) 
		{
            selectManager.Select(animalDigestao.GetComponent<SelectableObject>());
            selectManager.HighlightMultiple(GameObject.Find("MembranaAnimal").GetComponent<SelectableObject>(), "green");
			// Select is called with null after the green membrane highlight has been added, so
			// this step ends with no object passed to selection.
			selectManager.Select (null);
		}

		if (lesson == 4 && part == 3 && step == 0) 
		{
			// Selecting the ribosome part itself, not the whole cell, so the view is framed on
			// that part.
			selectManager.Select (GameObject.Find ("RibossomosAnimal").GetComponent<SelectableObject>());
            selectManager.HighlightMultiple(GameObject.Find("RibossomosAnimal").GetComponent<SelectableObject>(), "red");
		}

		if (lesson == 4 && part == 4) 
		{
            selectManager.Select(vegetal.GetComponent<SelectableObject>());
			if (step == 0) 
			{
                selectManager.HighlightMultiple(GameObject.Find("Biologia_celula_vegetal_Lamela").GetComponent<SelectableObject>(), "blue");
                selectManager.HighlightMultiple(GameObject.Find("1Biologia_celula_vegetal_MembranaInterno").GetComponent<SelectableObject>(), "red");
                selectManager.HighlightMultiple(GameObject.Find("Biologia_celula_vegetal_Citoplasma").GetComponent<SelectableObject>(), "green");
			}
			if (step == 1) 
			{
                selectManager.HighlightMultiple(GameObject.Find("Biologia_celula_vegetal_Lamela").GetComponent<SelectableObject>(), "blue");
			}
			if (step == 2) 
			{
                selectManager.HighlightMultiple(GameObject.Find("Biologia_celula_vegetal_Citoplasma").GetComponent<SelectableObject>(), "green");
			}
			if (step == 3) 
			{
                selectManager.HighlightMultiple(GameObject.Find("1Biologia_celula_vegetal_MembranaInterno").GetComponent<SelectableObject>(), "red");
			}
			if (step == 4) 
			{
                selectManager.HighlightMultiple(GameObject.Find("Biologia_celula_vegetal_Plasmodesmos").GetComponent<SelectableObject>(), "brown");
			}
		}

		// The model is selected first and then the endoplasmic reticulum, so the last Select call
		// in each step is the part.
		if (lesson == 5 && part == 0) 
		{
            selectManager.Select(animalDigestao.GetComponent<SelectableObject>());
            SelectableObject tmp = GameObject.Find("ReticuloEndoplasmaticoAnimal").GetComponent<SelectableObject>();
			if (step == 0) 
			{
                selectManager.Select(tmp);
                selectManager.HighlightMultiple(tmp, "yellow");
			}
			if (step == 1) 
			{
                selectManager.Select(tmp);
                selectManager.HighlightMultiple(tmp, "yellow");
			}
		}
		if (lesson == 5 && part == 1) 
		{
            SelectableObject tmp = GameObject.Find("ComplexodeGolgeAnimal").GetComponent<SelectableObject>();
            selectManager.Select(tmp);
			if (step == 0) 
			{
                selectManager.HighlightMultiple(tmp, "brown");
			}
		}

		// Each step shortens the lysosome's viewing distance to 1.25 before selecting it, and
		// binds the animation menu to the digestion animation.
		if (lesson == 5 && part == 2) 
		{
            selectManager.Select(animalDigestao.GetComponent<SelectableObject>());
			SelectableObject tmp = GameObject.Find ("LisossomosAnimal").GetComponent<SelectableObject>();
			if (step == 0) 
			{
                tmp.idealObservationDistance = 1.25f;
                selectManager.Select (tmp);
                animationManager.ShowAnimationMenu(animalDigestaoAnimCtrl);
                selectManager.HighlightMultiple(tmp, "green");
			}
			if (step == 1) 
			{
                tmp.idealObservationDistance = 1.25f;
                selectManager.Select (tmp);
                animationManager.ShowAnimationMenu(animalDigestaoAnimCtrl);
                selectManager.HighlightMultiple(tmp, "green");
			}
			if (step == 2) 
			{
                tmp.idealObservationDistance = 1.25f;
                selectManager.Select (tmp);
                animationManager.ShowAnimationMenu(animalDigestaoAnimCtrl);
                selectManager.HighlightMultiple(tmp, "green");
			}
			if (step == 3) 
			{
                tmp.idealObservationDistance = 1.25f;
                selectManager.Select (tmp);
                animationManager.ShowAnimationMenu(animalDigestaoAnimCtrl);
                selectManager.HighlightMultiple(tmp, "green");
			}
			if (step == 4) 
			{
                tmp.idealObservationDistance = 1.25f;
                selectManager.Select (tmp);
                animationManager.ShowAnimationMenu(animalDigestaoAnimCtrl);
                // Step 4 restarts the digestion animation from its start. digestaoUpdate keeps the
                // food hidden until playback moves past time 0.
                animalDigestaoAnimCtrl.PlayAnimationAtNormalizedTime(0f);
                selectManager.HighlightMultiple(tmp, "green");
			}
            // Restored to 2 after the step's Select call has used the shorter distance, so later
            // selections of this part use 2.
            tmp.idealObservationDistance = 2f;
		}
		// These plant-organelle parts switch to the vegetal scene and apply it at once, so the
		// part is visible before GameObject.Find looks it up.
		if (lesson == 5 && part == 7) 
		{
            activeScene = (int)Scene.vegetal;
            CorrectActiveObjectsInScene(activeScene);
			if (step == 0) 
			{
				SelectableObject tmp = GameObject.Find ("Biologia_celula_vegetal_Peroxisomo").GetComponent<SelectableObject> ();
                selectManager.Select(tmp);
                selectManager.HighlightMultiple(tmp, "green");
			}
		}
		if (lesson == 5 && part == 4) 
		{
            activeScene = (int)Scene.vegetal;
            CorrectActiveObjectsInScene(activeScene);
			if (step == 0) 
			{
				SelectableObject tmp = GameObject.Find ("Biologia_celula_vegetal_Vacuolo").GetComponent<SelectableObject> ();
                selectManager.Select(tmp);
                selectManager.HighlightMultiple(tmp, "yellow");
			}
		}


        // The centriole lives in the digestion model, so this part switches to the digestao scene,
        // which also rebinds the animation menu.
        if (lesson == 5 && part == 3)
        {
			activeScene = (int)Scene.digestao;
            CorrectActiveObjectsInScene(activeScene);
            SelectableObject tmp = GameObject.Find("Centriolo").GetComponent<SelectableObject>();
            if (step == 0) 
					{
				selectManager.Select(tmp);
				selectManager.HighlightMultiple (tmp, "red");
			}
        }
			
		if (lesson == 5 && part == 5) 
		{
            activeScene = (int)Scene.vegetal;
            CorrectActiveObjectsInScene(activeScene);
            SelectableObject tmp = GameObject.Find("Biologia_celula_vegetal_Mitocondria_SelOb").GetComponent<SelectableObject>();
			selectManager.Select (tmp);
			if (step == 0) 
			{
			}
			if (step == 1) 
			{
			}
			if (step == 2) 
			{
			}
		}
		if (lesson == 5 && part == 6) 
		{
            activeScene = (int)Scene.vegetal;
            CorrectActiveObjectsInScene(activeScene);
			SelectableObject tmp = GameObject.Find ("Biologia_celula_vegetal_Cloroplasto_SelOb").GetComponent<SelectableObject>();
			selectManager.Select (tmp);
			if (step == 0) 
			{
			}
			if (step == 1) 
			{
			}
			if (step == 2) 
			{
			}
			if (step == 3) 
			{
			}
			if (step == 4) 
			{
			}
			if (step == 5) 
			{
			}
		}

		// Unlike parts 5 and 6, this part does not change activeScene, so the plant model must
		// already be visible for GameObject.Find to locate the mitochondrion by name.
		if (lesson == 5 && part == 8) 
		{
            selectManager.Select(vegetal.GetComponent<SelectableObject>());
            SelectableObject tmp = GameObject.Find ("Biologia_celula_vegetal_Mitocondria").GetComponent<SelectableObject>();
			selectManager.Select (tmp);
			if (step == 0) 
			{
			}
			if (step == 1) 
			{
			}
			if (step == 2) 
			{
			}
		}
    }
}
