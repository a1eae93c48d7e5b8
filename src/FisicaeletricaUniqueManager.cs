/*
 * Runs a physics lesson made of eleven experiment prefabs that sit under a "SceneObjects" root.
 * Initialize finds each prefab by name, caches its AnimatorControl, camera spot, lights, particle
 * systems and marker children, and adds its root to sceneGOs. StepWasSelected maps a (lesson,
 * part, step) triple to one experiment: it shows that experiment, points the animation menu and
 * the camera at it, resets its state counter, and then highlights parts or starts the animation.
 * Each frame, Update passes control to the routine for activeScene. Those routines read the
 * animation clock and switch lights, particles and charge markers through small integer state
 * machines. Initialize must run before Update or StepWasSelected, because both use the cached
 * fields without null checks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds on UniqueLessonManager and uses its animationManager, cameraHover, selectManager and
/// topicManager members; Initialize, ObjectWasSelected and StepWasSelected are the overridden entry
/// points.
/// </summary>
public class FisicaEletricaUniqueManager : UniqueLessonManager
{
	/// <summary>
	/// The numbers start at 1 and run to 11, so the initial activeScene of -1 matches no case.
	/// activeScene stores these numbers as ints, and every switch and if in the class compares
	/// against them.
	/// </summary>
	private enum Scene
	{
		reostato = 1,
		estaticaPia,
		estaticaVidroeLa,
		eletroscopio,
		pendulo,
		raiosGama,
		motor,
		circuitoChave,
		eletrolise,
		bussola,
		seccaoFio
	};

	// estatica animations
	private AnimatorControl estaticaAnimCtrl;
	/// <summary>
	/// The prefab name strings are lookup keys. The Initialize methods compare AnimatorControl
	/// object names against them, and GetParent compares ancestor transform names. A renamed prefab
	/// in the scene must be renamed here as well, or its lookup finds nothing.
	/// </summary>
	private string estaticaUsedPrefabName = "Experimento_Fisica_02_EstaticaPia";
	private ParticleSystem filete, fileteAtraido;
	/// <summary>
	/// Counter for EstaticaUpdate: 0 waits for the clock to leave zero, 1 runs the streams, 2 waits
	/// for a replay after the end.
	/// </summary>
	private int estaticaState = 0;
	/// <summary>
	/// Holds the animation time from the previous frame. Its start value of -1 keeps the
	/// attracted-stream renderer hidden on the first update.
	/// </summary>
	private float estaticaTotalPlayTime, estaticaLastPos = -1f;
	private GameObject estaticaCameraPos, estatica;
	/// <summary>
	/// Filled in the inspector. StepWasSelected scans this array by child name to choose highlight
	/// colours.
	/// </summary>
	public GameObject[] estaticaSelectableChildren;
	/// <summary>
	/// Paired with the camera spot in CorrectCameraPos to get the orbit distance.
	/// </summary>
	public GameObject estaticaCenter;

   //estatica2 animations
   private AnimatorControl estatica2AnimCtrl;
    string estatica2UsedPrefabName = "Experimento_Fisica_021_VidroELa";
    private GameObject estatica2CameraPos, estatica2;
    public GameObject[] estatica2SelectableChilds;
    public GameObject estatica2Center;

    string circuitoChaveUsedPrefabName = "Experimento_Fisica_06_CircuitoEletrico_Chave";
    private AnimatorControl circuitoChaveAnimCtrl;
    private int circuitoChaveState = 0;
    /// <summary>
    /// The "Point light" under the switch-circuit prefab. Its intensity is written every frame by
    /// CircuitoChaveUpdate.
    /// </summary>
    private Light lampida;
    private bool lightOff = false;
    /// <summary>
    /// Brightness the switch-circuit lamp gets once the clock passes 2.8 in state 1. It is brighter
    /// than the plain 1 used earlier in the run.
    /// </summary>
    private static float lightIntensity = 1.46f;
    private GameObject circuitoChaveCameraPos, circuitoChave;
    public GameObject[] circuitoChaveSelectableChilds;
    public GameObject circuitoChaveCenter;
    /// <summary>
    /// The "Eletricidade" child. It is visible exactly while the switch-circuit animation is
    /// playing.
    /// </summary>
    private GameObject circuitoEletricidade;

	//pendulo animations
    private AnimatorControl penduloAnimCtrl;
    string penduloUsedPrefabName = "Experimento_Fisica_03_Pendulo";
    
	/// <summary>
	/// Counter for PenduloUpdate: 0 idle, 1 running before half time, 2 past half time with the
	/// charges shown.
	/// </summary>
	private int penduloState = 0;
    
	float penduloTotalPlayTime;
    ParticleSystem penduloGlow, bastaoGlow;
    /// <summary>
    /// Charge marker objects. They are hidden at start and shown once the clock passes half of the
    /// pendulum animation.
    /// </summary>
    GameObject bolaPenduloCargas, bastaoPenduloCargas;
    GameObject penduloCameraPos, pendulo;
    public GameObject[] penduloSelectableChilds;
    public GameObject penduloCenter;

	//eletroscopio animations
    private AnimatorControl eletroscopioAnimCtrl;
    string eletroscopioUsedPrefabName = "Experimento_Fisica_04_Eletroscopio";
    
	/// <summary>
	/// Same three-value scheme as penduloState, driven by EletroscopioUpdate.
	/// </summary>
	private int eletroscopioState = 0;
    
	float eletroscopioTotalPlayTime;
    ParticleSystem eletroscopioGlow, bastaoEletroscopioGlow;
    GameObject bolaEletroscopioCargas, bolaBastaoCargas;
    GameObject eletroscopioCameraPos;
    GameObject eletroscopio;
    public GameObject[] eletroscopioSelectableChilds;
    public GameObject eletroscopioCenter;
    
	//raiosGama animations
    private AnimatorControl raiosGamaAnimCtrl;
    string raiosGamaUsedPrefabName = "Experimento_Fisica_01_Raios Gama";
    
	private int raiosGamaState = 0;
    
	GameObject raiosGamaCameraPos;
    
	/// <summary>
	/// Particle systems found by child name in RaiosGamaInitialize, which switches off emission on
	/// all seven of them.
	/// </summary>
	ParticleSystem allParticles, alphaParticles, betaParticles, gamaParticles;
    ParticleSystem cintilAlpha, cintilBeta, cintilGama;
    GameObject raiosGama;
    public GameObject[] raiosGamaSelectableChilds;
    public GameObject raiosGamaCenter;

	//motorAnimations
	string motorUsedPrefabName = "Experimento_Fisica_10_MotorRudimentar";
	private AnimatorControl motorAnimCtrl;

	private GameObject motorCameraPos;
	/// <summary>
	/// imaIniPos is the magnet's world position captured at start. imaFinalPos comes from the
	/// "ImaFinalPos" marker. StepWasSelected moves the magnet between the two.
	/// </summary>
	private Vector3 imaIniPos, imaFinalPos;
	private GameObject motorGigaCube, motorSetaI, ima, motor;
	public GameObject[] motorSelectableChilds;
	public GameObject motorCenter;
	
	//reostato animations
	string reostatoUsedPrefabName = "Experimento_Fisica_11_Reostato";
	/// <summary>
	/// The secondary controller plays the "_Eletricidade" animation, which loops while the main
	/// rheostat animation is held at its end.
	/// </summary>
	private AnimatorControl reostatoAnimCtrl, reostatoSecondaryAnimCtrl;
	
	/// <summary>
	/// The motor's clock from the previous frame, used by MotorUpdate to detect that the clock has
	/// stopped moving. Starting at -1 means the first frame can never match.
	/// </summary>
	float motorLastAnimPos = -1f;
	private int reostatoState = 0;
	private Light lampidaReostato;
	private bool ReostatoLightOff = false;
	private GameObject reostatoCameraPos, reostato;
	public GameObject[] reostatoSelectableChilds;
	
	/// <summary>
	/// Full length of the main rheostat animation. It is compared against the clock to detect the
	/// end of a run.
	/// </summary>
	private float reostatoTotalPlayingTime;
	public GameObject reostatoCenter;
	
	//eletrolise animations
	private AnimatorControl eletroliseAnimCtrl;
	
	string eletroliseUsedPrefabName = "Experimento_Fisica_05_CircuitoEletrico_Eletrolise";
	
	private int eletroliseState = 0;
	private float eletroliseTotalPlayTime;
    
	/// <summary>
	/// eletroliseCameraPos2 is a second camera spot, used only when electrolysis step 1 starts the
	/// animation.
	/// </summary>
	private GameObject eletroliseCameraPos, eletroliseCameraPos2, eletrolise;
	private GameObject eletroliseGigaCube;
	public GameObject[] eletroliseSelectableChilds;
    private Light eletroliseLampida;
	
	public GameObject eletroliseCenter;
	
	private AnimatorControl bussolaAnimCtrl;

	private int bussolaState;
	/// <summary>
	/// When set, the next state-0 pass of BussolaUpdate rewinds the compass circuit to time 0 and
	/// pauses it. It is set after each run starts.
	/// </summary>
	private bool initStateZero;
	string bussolaUsedPrefabName = "Experimento_Fisica_12_CircuitoEletrico_Bussola";
	
	private GameObject bussolaCameraPos, bussola, compass, bussolaElectricity;
	public GameObject[] bussolaSelectableChilds;
	
	public GameObject bussolaCenter;
	
	//seccaoFio animations
	private AnimatorControl seccaoFioAnimCtrl;
	
	string seccaoFioUsedPrefabName = "Experimento Fisica 07_SeccaoFio";
	
	private GameObject seccaoFioCameraPos, seccaoFio;
	public GameObject[] seccaoFioSelectableChilds;
	
	public GameObject seccaoFioCenter;
	

	/// <summary>
	/// Lets RaiosGamaUpdate call PauseBtn only once per entry into its state 1.
	/// </summary>
	private bool firstPlay = true;
	/// <summary>
	/// Shared by EletroscopioUpdate and EstaticaUpdate. EstaticaUpdate uses it to start the first
	/// stream only on the first frame of state 1.
	/// </summary>
	private bool justStartedToPlay;
	/// <summary>
	/// Holds a Scene value as an int. It decides which per-frame routine Update runs, and stays -1
	/// until the first step is selected.
	/// </summary>
	private int activeScene = -1;
	private List<string> prefabNames;

	/// <summary>
	/// Opens the animation menu for the chosen scene's controller and reloads that controller.
	/// Values outside the enum do nothing. Every cached controller must already be set, so this may
	/// only run after Initialize.
	/// </summary>
	private void CorrectAnimMenu(int scene) {
		switch(scene){
		case (int)Scene.circuitoChave:
			animationManager.ShowAnimationMenu(circuitoChaveAnimCtrl);
			circuitoChaveAnimCtrl.Reload();
			break;
		case (int) Scene.estaticaPia:
			animationManager.ShowAnimationMenu(estaticaAnimCtrl);
			estaticaAnimCtrl.Reload();
			break;
		case (int) Scene.estaticaVidroeLa:
			animationManager.ShowAnimationMenu(estatica2AnimCtrl);
			estatica2AnimCtrl.Reload();
			break;
		case (int) Scene.pendulo:
			animationManager.ShowAnimationMenu(penduloAnimCtrl);
			penduloAnimCtrl.Reload();
			break;
		case (int) Scene.eletroscopio:
			animationManager.ShowAnimationMenu(eletroscopioAnimCtrl);
			eletroscopioAnimCtrl.Reload();
			break;
		case (int) Scene.raiosGama:
			animationManager.ShowAnimationMenu(raiosGamaAnimCtrl);
			raiosGamaAnimCtrl.Reload();
			break;
		case (int) Scene.motor:
			animationManager.ShowAnimationMenu(motorAnimCtrl);
			motorAnimCtrl.Reload();
			break;
		case (int) Scene.reostato:
			animationManager.ShowAnimationMenu(reostatoAnimCtrl);
			reostatoAnimCtrl.Reload();
			break;
		case (int) Scene.eletrolise:
			animationManager.ShowAnimationMenu(eletroliseAnimCtrl);
			eletroliseAnimCtrl.Reload();
			break;
		case (int) Scene.bussola:
			animationManager.ShowAnimationMenu(bussolaAnimCtrl);
			bussolaAnimCtrl.Reload();
			break;
		case (int) Scene.seccaoFio:
			animationManager.ShowAnimationMenu(seccaoFioAnimCtrl);
			seccaoFioAnimCtrl.Reload();
			Debug.Log("Yatch");
			break;
		default:
			break;
		}
	}

	private void ShowOnlyScene(GameObject scene) {
		// this method receives a scene to be activated and deactivates all the other ones
		foreach (GameObject obj in sceneGOs) {
			if(obj!=scene) obj.SetActive(false);
		}
		// The target is activated after the loop, so it ends up active even though it is also in
		// sceneGOs.
		scene.SetActive(true);
	}
	
	/// <summary>
	/// Sets the orbit distance to the length from the scene's camera spot to its center object,
	/// then caps maxDist at that same value. The user therefore cannot zoom out past the starting
	/// view. Example: a spot at (0,3,4) and a center at the origin give distance 5 and maxDist 5.
	/// The camera then moves to the spot.
	/// </summary>
	private void CorrectCameraPos(int scene){
		switch(scene){
		case (int) Scene.circuitoChave:
			cameraHover.distance = (circuitoChaveCameraPos.transform.position - circuitoChaveCenter.transform.position).magnitude;
			cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(circuitoChaveCameraPos);
			break;
		case (int) Scene.estaticaPia:
			cameraHover.distance = (estaticaCameraPos.transform.position - estaticaCenter.transform.position).magnitude;
			cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(estaticaCameraPos);
			break;
		case (int) Scene.estaticaVidroeLa:
			cameraHover.distance = (estatica2CameraPos.transform.position - estatica2Center.transform.position).magnitude;
			cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(estatica2CameraPos);
			break;
		case (int) Scene.pendulo:
			cameraHover.distance = (penduloCameraPos.transform.position - penduloCenter.transform.position).magnitude;
			cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(penduloCameraPos);
			break;
		case (int) Scene.eletroscopio:
			cameraHover.distance = (eletroscopioCameraPos.transform.position - eletroscopioCenter.transform.position).magnitude;
			cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(eletroscopioCameraPos);
			break;
		case (int) Scene.raiosGama:
			cameraHover.distance = (raiosGamaCameraPos.transform.position - raiosGamaCenter.transform.position).magnitude;
			cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(raiosGamaCameraPos);
			break;
		case (int) Scene.motor:
			cameraHover.distance = (motorCameraPos.transform.position - motorCenter.transform.position).magnitude;
			cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(motorCameraPos);
			break;
		case (int) Scene.reostato:
			cameraHover.distance = (reostatoCameraPos.transform.position - reostatoCenter.transform.position).magnitude;
			cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(reostatoCameraPos);
			break;
		case (int) Scene.eletrolise:
			cameraHover.distance = (eletroliseCameraPos.transform.position - eletroliseCenter.transform.position).magnitude;
			cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(eletroliseCameraPos);
			break;
		case (int) Scene.bussola:
			cameraHover.distance = (bussolaCameraPos.transform.position - bussolaCenter.transform.position).magnitude;
			cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(bussolaCameraPos);
			break;
		case (int) Scene.seccaoFio:
			cameraHover.distance = (seccaoFioCameraPos.transform.position - seccaoFioCenter.transform.position).magnitude;
			cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(seccaoFioCameraPos);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Moves the camera to the spot of the scene given by lastActiveScene. Unlike CorrectCameraPos,
	/// the distance here is the length of the spot's world position, meaning it is measured from
	/// the world origin and not from a center object. The rheostat falls through to the default
	/// case and is left alone.
	/// </summary>
	private void CorrectObjects(int lastActiveScene, int active){
		switch(lastActiveScene){
		case (int) Scene.circuitoChave:
			cameraHover.distance = circuitoChaveCameraPos.transform.position.magnitude;
            cameraHover.maxDist = cameraHover.distance;
            cameraHover.MoveCameraToSpot(circuitoChaveCameraPos);
			break;
		case (int) Scene.estaticaPia:
			cameraHover.distance = estaticaCameraPos.transform.position.magnitude;
            cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(estaticaCameraPos);
			break;
		case (int) Scene.estaticaVidroeLa:
			cameraHover.distance = estatica2CameraPos.transform.position.magnitude;
            cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(estatica2CameraPos);
			break;
		case (int) Scene.pendulo:
			cameraHover.distance = penduloCameraPos.transform.position.magnitude;
            cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(penduloCameraPos);
			break;
		case (int) Scene.eletroscopio:
			cameraHover.distance = eletroscopioCameraPos.transform.position.magnitude;
            cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(eletroscopioCameraPos);
			break;
		case (int) Scene.raiosGama:
			cameraHover.distance = raiosGamaCameraPos.transform.position.magnitude;
            cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(raiosGamaCameraPos);
			break;
		case (int) Scene.motor:
			cameraHover.distance = motorCameraPos.transform.position.magnitude;
            cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(motorCameraPos);
			break;
		case (int) Scene.eletrolise:
			cameraHover.distance = eletroliseCameraPos.transform.position.magnitude;
            cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(eletroliseCameraPos);
			break;
		case (int) Scene.bussola:
			cameraHover.distance = bussolaCameraPos.transform.position.magnitude;
            cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(bussolaCameraPos);
			break;
		case (int) Scene.seccaoFio:
			cameraHover.distance = seccaoFioCameraPos.transform.position.magnitude;
            cameraHover.maxDist = cameraHover.distance;
			cameraHover.MoveCameraToSpot(seccaoFioCameraPos);
			break;
		default:
			break;
		}
	}
	
	// To find what object the selected object belongs to.
	private GameObject GetParent (GameObject obj) {
		// Walks upward from the clicked object itself. The first ancestor whose name matches a
		// prefab key decides the result, so a match on the object wins over one on its parents.
		Transform t = obj.transform;
		while(t != null){
			// Reaching the "SceneObjects" root means the click was not inside any experiment
			// prefab, and null tells ObjectWasSelected to treat it as a scene choice.
			if(t.name.Equals("SceneObjects"))
				return null;
			if(t.name.Equals(raiosGamaUsedPrefabName)) 
				return raiosGama;
			if(t.name.Equals(estaticaUsedPrefabName))
				return estatica;
			if(t.name.Equals(estatica2UsedPrefabName)) 
				return estatica2;
			if(t.name.Equals(motorUsedPrefabName)) 
				return motor;
			if(t.name.Equals(circuitoChaveUsedPrefabName)) 
				return circuitoChave;
			if(t.name.Equals(penduloUsedPrefabName)) 
				return pendulo;
			if(t.name.Equals(eletroscopioUsedPrefabName)) 
				return eletroscopio;
			if(t.name.Equals(eletroliseUsedPrefabName)) 
				return eletrolise;
			if(t.name.Equals(bussolaUsedPrefabName)) 
				return bussola;
			if(t.name.Equals(seccaoFioUsedPrefabName)) 
				return seccaoFio;
			if(t.name.Equals(reostatoUsedPrefabName)) 
				return reostato;
			t = t.parent;
		}
		return t.gameObject;
	}
	
	/// <summary>
	/// Zeroes the state counter of whichever cached root equals scene. The glass-and-wool, motor
	/// and rheostat roots match none of the checks, so this leaves their state unchanged.
	/// </summary>
	private void ResetSceneState(GameObject scene) {
		if(scene.Equals(raiosGama)) raiosGamaState = 0;
		if(scene.Equals(estatica)) estaticaState = 0;
		if(scene.Equals(circuitoChave)) circuitoChaveState = 0;
		if(scene.Equals(pendulo)) penduloState = 0;
		if(scene.Equals(eletroscopio)) eletroscopioState = 0;
		if(scene.Equals(eletrolise)) eletroliseState = 0;
		if(scene.Equals(bussola)) bussolaState = 0;
		if(scene.Equals(seccaoFio)) bussolaState = 0;
	}
	//----------------------------
	
	// Reostato Responder
	private bool ReostatoIsOn(){
		if(!reostato.activeInHierarchy)
			return false;
		return true;
	}
	
	/// <summary>
	/// Searches all AnimatorControl components under "SceneObjects", inactive ones included. If two
	/// share a name, the last one found wins. The secondary controller is matched by its own fixed
	/// name in the same pass.
	/// </summary>
	private void ReostatoInitialize(){
		reostato = null;
		foreach(AnimatorControl obj in GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true)){
			if(obj.name == reostatoUsedPrefabName){
				reostatoAnimCtrl = obj;
				reostato = obj.gameObject;
			}
			if(obj.name == "Experimento Fisica 11_Reostato_Eletricidade")
				reostatoSecondaryAnimCtrl = obj;
		}
		Transform pt = null;
		foreach (var child in reostato.GetComponentsInChildren<Transform>(true)) {
			if (child.name.Equals("Point light")) {
				pt = child;
			}
		}
		// Only logs when the bulb light is missing.
		if (pt != null)
			lampidaReostato = pt.GetComponent<Light>();
		else
			Debug.Log( "bulb light missing reostato");
		
		foreach (var child in reostato.GetComponentsInChildren<Transform>(true)) {
			if (child.name.Equals("reostatoCameraPos")) {
				reostatoCameraPos = child.gameObject;
			}
		}		
		// The lamp starts dark. ReostatoUpdate gives it brightness only after the clock passes 3
		// s.
		lampidaReostato.intensity = 0;
		reostatoState = 0;
		// Only the prefab that is active in the scene becomes activeSceneGo. Because the
		// Initialize methods run in a fixed order, the last active one wins.
		if(reostato.activeInHierarchy) activeSceneGo = reostato;
		reostatoTotalPlayingTime = reostatoAnimCtrl.GetTotalAnimationTime();
		// Looping lets the current effect keep cycling while the main animation is held at its end
		// in state 2.
		reostatoSecondaryAnimCtrl.animation.wrapMode = WrapMode.Loop;
        sceneGOs.Add(reostato);
	}
	
	/// <summary>
	/// State machine tied to the main clock. State 0 holds the rig rewound. State 1 speeds the
	/// animation up and brightens the lamp as time passes. State 2 parks the main animation at its
	/// end while the current effect loops.
	/// </summary>
	private void ReostatoUpdate(){
		print("Estado atual: " + reostatoState);
		// While idle with the clock at zero or at the end, the loop effect is stopped and the main
		// animation is put back to its start each frame. Only a clock somewhere in between,
		// meaning the user started playback, gets past this check.
		if (reostatoState == 0 && (reostatoAnimCtrl.GetCurrentAnimationTime() >= reostatoTotalPlayingTime || reostatoAnimCtrl.GetCurrentAnimationTime() == 0)) {
			print("not playing any animation");
			reostatoSecondaryAnimCtrl.Stop();
			reostatoAnimCtrl.PlayAnimationAtNormalizedTime(0);
			return;
		}
		
		if(reostatoState == 0) reostatoState = 1;
		
		float lamp;
		if(reostatoAnimCtrl.GetCurrentAnimationTime() > 3){
			// Linear ramp after 3 s. Example: at t = 5, (5-3)/(7-4.667) is about 0.857, and 0.5 +
			// 1.5 × 0.857 gives an intensity of about 1.79.
			lamp = 0.5f + 1.5f * ((reostatoAnimCtrl.GetCurrentAnimationTime()-3)/(7-4.667f));
		}
		else{
			lamp = 0;
		}
		lampidaReostato.intensity = lamp;
		
		if(reostatoState == 1){
			// At the end of the run, the loop speed is set from the same ramp used for the main
			// speed. The main animation is then placed at normalized time 0.99 and paused, so it
			// holds its final pose while the secondary loop plays.
			if(reostatoAnimCtrl.GetCurrentAnimationTime() >= reostatoTotalPlayingTime){
                print("indo para o estado 2");
                reostatoState = 2;
                reostatoSecondaryAnimCtrl.SetAnimationVelocity(1 + (reostatoAnimCtrl.GetCurrentAnimationTime() - 3)/(7-4.667f));
                reostatoAnimCtrl.PlayAnimationAtNormalizedTime(0.99f);
                reostatoAnimCtrl.Pause();
				print(reostatoAnimCtrl.IsPlaying() + " - " + reostatoAnimCtrl.GetCurrentAnimationTime());
                reostatoSecondaryAnimCtrl.Play();
			}
			else if(reostatoAnimCtrl.GetCurrentAnimationTime() > 3 ){
				// Playback speeds up with time. Example: at t = 5 the speed is about 1 + 0.857 =
				// 1.86.
				reostatoAnimCtrl.SetAnimationVelocity(1 + (reostatoAnimCtrl.GetCurrentAnimationTime() - 3)/(7-4.667f));
			}
			else{
				reostatoAnimCtrl.SetAnimationVelocity(1);
			}
		}
		else if(reostatoState == 2){	
			// Returns to state 0 only once the main animation is playing again and has reached its
			// end. It then falls into the idle rewind on the next frame.
			if(reostatoAnimCtrl.IsPlaying() && reostatoAnimCtrl.GetCurrentAnimationTime() >= reostatoTotalPlayingTime){
                print("retornando ao estado 0");
                reostatoSecondaryAnimCtrl.Stop();
				reostatoState = 0;
			}
		}
	}
	// RaiosGamaResponder

	
	private bool RaiosGamaIsOn(){
		if(!raiosGama.activeInHierarchy)
			return false;
		return true;
	}

	/// <summary>
	/// Same lookup pattern as the other Initialize methods, followed by a search for seven particle
	/// systems by exact child name. Each name must exist, because all seven are dereferenced right
	/// after the loop.
	/// </summary>
	private void RaiosGamaInitialize(){
		raiosGama = null;
		foreach(AnimatorControl obj in GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true)){
			if(obj.name == raiosGamaUsedPrefabName){
				raiosGamaAnimCtrl = obj;
				raiosGama = obj.gameObject;
			}
		}
		foreach (var child in raiosGamaAnimCtrl.GetComponentsInChildren<Transform>(true)) {
            if (child.name.Equals("raiosGamaCameraPos")) {
                raiosGamaCameraPos = child.gameObject;
            }
		}		
		foreach(var part in raiosGama.GetComponentsInChildren<ParticleSystem>(true)){
			if(part.name.Equals("allParticles")) allParticles = part;
			if(part.name.Equals("AlfaParticles")) alphaParticles = part;
			if(part.name.Equals("BetaParticles")) betaParticles = part;
			if(part.name.Equals("GamaParticles")) gamaParticles = part;
			if(part.name.Equals("CintilAlfa")) cintilAlpha = part;
			if(part.name.Equals("CintilBeta")) cintilBeta = part;
			if(part.name.Equals("CintilGama")) cintilGama = part;
		}
		
		allParticles.enableEmission = false;
		alphaParticles.enableEmission = false;
		betaParticles.enableEmission = false;
		gamaParticles.enableEmission = false;
		cintilAlpha.enableEmission = false;
		cintilBeta.enableEmission = false;
		cintilGama.enableEmission = false; 
		raiosGamaState = 0;
		if(raiosGama.activeInHierarchy) activeSceneGo = raiosGama;
        sceneGOs.Add(raiosGama);
	}
	
	/// <summary>
	/// Pauses the animation when the clock enters the window from 3 to 3.2 s. Example: a frame at
	/// 3.05 moves to state 1 and calls PauseBtn once. After the user resumes, a frame at 3.25
	/// returns to state 0 and re-arms firstPlay. If one frame jumps from below 3 straight past 3.2,
	/// the window is missed and no pause happens.
	/// </summary>
	private void RaiosGamaUpdate(){
		if(raiosGamaState == 0){
			if(raiosGamaAnimCtrl.GetCurrentAnimationTime() >= 3 && raiosGamaAnimCtrl.GetCurrentAnimationTime() <= 3.2){
				raiosGamaState++;
			}
			firstPlay = true;
		}
		if(raiosGamaState == 1){
			if(firstPlay){
				animationManager.PauseBtn();
				firstPlay = false;
			}
			
			if(raiosGamaAnimCtrl.GetCurrentAnimationTime() >= 3.2){
				raiosGamaState--;
			}
		}
	}
	
	//Motor Responder

	private bool MotorIsOn(){
		if(!motor.activeInHierarchy)
			return false;
		return true;
	}
	
	/// <summary>
	/// Caches the magnet, its end marker, the current arrow and the GigaCube from named children.
	/// The magnet's start position is read after the loop, before any step has moved it.
	/// </summary>
	private void MotorInitialize(){
		motor = null;
		foreach(AnimatorControl obj in GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true)){
			if(obj.name == motorUsedPrefabName){
				motorAnimCtrl = obj;
				motor = obj.gameObject;
			}
		}		
		foreach (var child in motorAnimCtrl.GetComponentsInChildren<Transform>(true)) {
			if (child.name.Equals ("motorCameraPos")) {
				motorCameraPos = child.gameObject;
			}	
			if (child.name.Equals ("Ima")) {
				ima = child.gameObject;
			}
			if (child.name.Equals ("ImaFinalPos")) {
				imaFinalPos = child.position;
			}
			if (child.name.Equals ("setaI")) {
				motorSetaI = child.gameObject;
			}
			if (child.name.Equals ("GigaCube")) {
				motorGigaCube = child.gameObject;
			}
		}
		imaIniPos = ima.transform.position;
		
		if(motor.activeInHierarchy) activeSceneGo = motor;
        sceneGOs.Add(motor);
	}
	
	/// <summary>
	/// Turns the motor clock into a phase number using fixed time windows, and returns 1 when no
	/// window matches.
	/// </summary>
	private int CorrectMotorState(){
		float aTime = motorAnimCtrl.GetCurrentAnimationTime();
		if(aTime >= 0.3f && aTime < 0.58f){
			return 1;
		}
		if(aTime >= 0.61f && aTime < 0.8f){
			return 1;
		}
		if(aTime >= 0.81f && aTime < 0.259f){
			return 2;
		}
		if(aTime >= 0.26f && aTime < 0.3f){
			return 3;
		}
		if(aTime >= 0.301f && aTime < 0.5f){
			return 3;
		}
		
		return 1;
	}
	
	/// <summary>
	/// If the clock sits at the same value between 7.56 and 7.57 on two frames in a row, the
	/// controller is moved forward so playback continues past that point. The current time is then
	/// stored for the next comparison.
	/// </summary>
	private void MotorUpdate(){
		if(motorLastAnimPos > 7.56f && motorLastAnimPos < 7.57f && motorLastAnimPos == motorAnimCtrl.GetCurrentAnimationTime()){
			motorAnimCtrl.ForwardAnimation();
		}
		motorLastAnimPos = motorAnimCtrl.GetCurrentAnimationTime();
	}
	
	// EletroscopioResponder

	private bool EletroscopioIsOn(){
		if(!eletroscopio.activeInHierarchy)
			return false;
		return true;
	}
	
	/// <summary>
	/// The root is added to sceneGOs before the children are searched. The charge markers and both
	/// glows must exist, because they are hidden or stopped right after their loops.
	/// </summary>
	private void EletroscopioInitialize(){
		eletroscopio = null;
		foreach(AnimatorControl obj in GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true)){
			if(obj.name == eletroscopioUsedPrefabName){
				eletroscopioAnimCtrl = obj;
				eletroscopio = obj.gameObject;
			}
		}
        sceneGOs.Add(eletroscopio);
		foreach (var child in eletroscopioAnimCtrl.GetComponentsInChildren<Transform>(true)) {
			if (child.name.Equals("cargaNegativa")) {
				bolaEletroscopioCargas = child.gameObject;
			}
			
			if (child.name.Equals("cargaPositiva")) {
				bolaBastaoCargas = child.gameObject;
			}
            if (child.name.Equals("eletroscopioCameraPos")) {
                eletroscopioCameraPos = child.gameObject;
            }
		}
		bolaEletroscopioCargas.SetActive(false);
		bolaBastaoCargas.SetActive(false);
		
		foreach(var part in eletroscopio.GetComponentsInChildren<ParticleSystem>(true)){
			if(part.name.Equals("eletroscopioGlow")) eletroscopioGlow = part;
			if(part.name.Equals("bastaoGlow"))bastaoEletroscopioGlow = part;
		}
		
		eletroscopioGlow.Stop();
		bastaoEletroscopioGlow.Stop();
		eletroscopioState = 0;
		eletroscopioTotalPlayTime = eletroscopioAnimCtrl.GetTotalAnimationTime();
		if(eletroscopio.activeInHierarchy) activeSceneGo = eletroscopio;
	}
	
	/// <summary>
	/// Any non-zero clock leaves state 0. Crossing half the total time shows the charges and plays
	/// both glows (state 2), and scrubbing back below half hides and stops them (state 1). Example:
	/// with an 8 s animation, the charges appear at 4.0 s and disappear again at 3.9 s. Only
	/// ResetSceneState brings the counter back to 0.
	/// </summary>
	private void EletroscopioUpdate(){
		if(eletroscopioState == 0){
			if(eletroscopioAnimCtrl.GetCurrentAnimationTime()!=0f){
				eletroscopioState++;
			}
			justStartedToPlay = true;
		}
		
		if(eletroscopioState == 1){
			if (eletroscopioAnimCtrl.GetCurrentAnimationTime () >= eletroscopioTotalPlayTime/2) {
				bolaEletroscopioCargas.SetActive (true);
				bolaBastaoCargas.SetActive (true);
				eletroscopioState++;
				eletroscopioGlow.Play ();
				bastaoEletroscopioGlow.Play ();
			}
		}
		
		if(eletroscopioState == 2){
			if(eletroscopioAnimCtrl.GetCurrentAnimationTime() < eletroscopioTotalPlayTime/2){
				bolaEletroscopioCargas.SetActive(false);
				bolaBastaoCargas.SetActive(false);
				eletroscopioGlow.Stop ();
				bastaoEletroscopioGlow.Stop ();
				eletroscopioState--;
			}
		}
	}
	
	//PenduloResponder

	private bool PenduloIsOn(){
		if(!pendulo.activeInHierarchy)
			return false;
		return true;
	}
	
	/// <summary>
	/// Finds the pendulum root, its charge markers, camera spot and glows by name. The ball's
	/// "cargas" child is accepted only when its parent is "EsferaPendulo", which tells it apart
	/// from other children with the same name.
	/// </summary>
	private void PenduloInitialize(){
		pendulo = null;
		
		foreach(AnimatorControl obj in GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true)){
			if(obj.name == penduloUsedPrefabName){
				penduloAnimCtrl = obj;
				pendulo = obj.gameObject;
			}
		}
        sceneGOs.Add(pendulo);

		foreach (Transform child in pendulo.GetComponentsInChildren(typeof(Transform), true)) {
			if (child.name.Equals("cargas") && child.parent.name == "EsferaPendulo") {
				bolaPenduloCargas = child.gameObject;
			}
			
			if (child.name.Equals("cargasBastao")) {
				bastaoPenduloCargas = child.gameObject;
			}
            if (child.name.Equals("penduloCameraPos")) {
                penduloCameraPos = child.gameObject;
            }
		}
		bolaPenduloCargas.SetActive(false);
        GameObject aaa = new GameObject("bla");
        aaa.transform.parent = bolaPenduloCargas.transform;
		bastaoPenduloCargas.SetActive(false);
		
		foreach(var part in pendulo.GetComponentsInChildren<ParticleSystem>(true)){
			if(part.name.Equals("penduloGlow")) penduloGlow = part;
			if(part.name.Equals("bastaoGlow"))bastaoGlow = part;
		}

		// The glows are turned off at the GameObject level, so PenduloUpdate must reactivate them
		// before calling Play.
		penduloGlow.gameObject.SetActive (false);
		bastaoGlow.gameObject.SetActive (false);

		penduloState = 0;
		penduloTotalPlayTime = penduloAnimCtrl.GetTotalAnimationTime();
		if(pendulo.activeInHierarchy) activeSceneGo = pendulo;
	}
	
	/// <summary>
	/// Works like EletroscopioUpdate, switching at half the total time. Going back below half stops
	/// the glows but leaves their GameObjects active. They stay active until the next Initialize.
	/// </summary>
	private void PenduloUpdate(){
		if(penduloState == 0 && penduloAnimCtrl.GetCurrentAnimationTime() != 0f)
			penduloState++;
		
		if(penduloState == 1)
			if(penduloAnimCtrl.GetCurrentAnimationTime() >= penduloTotalPlayTime/2){
				bolaPenduloCargas.SetActive(true);
				bastaoPenduloCargas.SetActive(true);
				penduloState++;
				penduloGlow.gameObject.SetActive (true);
				bastaoGlow.gameObject.SetActive (true);
				penduloGlow.Play();
				bastaoGlow.Play ();
			}
		
		if(penduloState == 2)
			if(penduloAnimCtrl.GetCurrentAnimationTime() < penduloTotalPlayTime/2){
				bolaPenduloCargas.SetActive(false);
				bastaoPenduloCargas.SetActive(false);
				penduloGlow.Stop();
				bastaoGlow.Stop ();
				penduloState--;
			}
	}
	
	
	//CircuitoChaveResponder

	private bool CircuitoChaveIsOn(){
		if(!circuitoChave.activeInHierarchy)
			return false;
		return true;
	}
	
	/// <summary>
	/// The lamp is looked up among Light components, and the camera spot and electricity effect
	/// among transforms. All three must exist, since the lamp and later the effect are used without
	/// checks.
	/// </summary>
	private void CircuitoChaveInitialize(){
		circuitoChave = null;
		
		foreach(AnimatorControl obj in GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true)){
			if(obj.name == circuitoChaveUsedPrefabName){
				circuitoChaveAnimCtrl = obj;
				circuitoChave = obj.gameObject;
			}
		}
        sceneGOs.Add(circuitoChave);	
		foreach (var child in circuitoChave.GetComponentsInChildren<Light>(true)) {
			if (child.name.Equals("Point light")) {
				lampida = child;
			}
		}
		
		foreach (var child in circuitoChave.GetComponentsInChildren<Transform>(true)) {
            if (child.name.Equals("circuitoChaveCameraPos")) {
                circuitoChaveCameraPos = child.gameObject;
            }
			if (child.name.Equals("Eletricidade")) {
				circuitoEletricidade = child.gameObject;
			}
		}
		lampida.intensity = 0f;
		circuitoChaveState = 0;
		if(circuitoChave.activeInHierarchy) activeSceneGo = circuitoChave;
	}
	
	/// <summary>
	/// The effect and the lamp follow the playing flag each frame. A stopped clock that is away
	/// from zero then starts a run: ForwardAnimation is called and the state becomes 1. The state-1
	/// lamp value is written after the generic one, so after 2.8 s it overrides the plain 1. When
	/// playback stops, the rig is parked paused on the "TurningOn" part with the lamp off and the
	/// state back at 0.
	/// </summary>
	private void CircuitoChaveUpdate(){
		if(!circuitoChaveAnimCtrl.animation.isPlaying){
			circuitoEletricidade.SetActive(false);
		}
		else{
			circuitoEletricidade.SetActive(true);
		}
		if(circuitoChaveAnimCtrl.animation.isPlaying && circuitoChaveAnimCtrl.GetCurrentAnimationTime() > 0.8f)
			lampida.intensity = 1;
		else
			lampida.intensity = 0;
		
		if(circuitoChaveState == 0 
		   && circuitoChaveAnimCtrl.GetCurrentAnimationTime()!=0f 
		   && !circuitoChaveAnimCtrl.animation.isPlaying){
			circuitoChaveAnimCtrl.ForwardAnimation();
			circuitoChaveState++;
		}	
		
		if(circuitoChaveState == 1){
			if(circuitoChaveAnimCtrl.GetCurrentAnimationTime() >= 2.8f){
				lampida.intensity = lightIntensity;
			}
			if(!circuitoChaveAnimCtrl.IsPlaying()){
				Debug.Log("Xptttt");
				circuitoChaveAnimCtrl.PlayAnimationPart("TurningOn");
				circuitoChaveAnimCtrl.Pause();
				lampida.intensity = 0;
				circuitoChaveState = 0;
			}
		}
	}
	
	
	//Bussola

	private bool BussolaIsOn(){
		if(!bussola.activeInHierarchy)
			return false;
		return true;
	}
	
	/// <summary>
	/// initStateZero starts false, so the first state-0 pass does not rewind the circuit.
	/// </summary>
	private void BussolaInitialize(){
		bussola = null;
		
		foreach(AnimatorControl obj in GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true)){
			if(obj.name == bussolaUsedPrefabName){
				bussolaAnimCtrl = obj;
				bussola = obj.gameObject;
			}
		}
        sceneGOs.Add(bussola);
		foreach (var child in bussola.GetComponentsInChildren<Transform>(true)) {
			if (child.name.Equals("Eletricidade")) {
				bussolaElectricity = child.gameObject;
			}
			if (child.name.Equals("Compass")) {
				compass = child.gameObject;
			}
            if (child.name.Equals("bussolaCameraPos")) {
                bussolaCameraPos = child.gameObject;
            }
		}
		
		
		bussolaState = 0;
		if(bussola.activeInHierarchy) activeSceneGo = bussola;
		initStateZero = false;
	}
	
	/// <summary>
	/// In state 0, a clock that is non-zero but not playing starts a run: the controller is moved
	/// forward, the electricity is shown and the compass clip plays at speed 1. This also arms
	/// initStateZero. When the controller stops in state 1, it is parked paused on "TurningOn". The
	/// next state-0 frame then sees the armed flag, hides the electricity and rewinds to normalized
	/// time 0.
	/// </summary>
	private void BussolaUpdate(){
		if(bussolaState == 0){
			if(initStateZero){
				print("initializing state 0");
				bussolaElectricity.SetActive(false);
				bussolaAnimCtrl.PlayAnimationAtNormalizedTime(0);
				bussolaAnimCtrl.Pause();
				initStateZero = false;
			}
			
			if(bussolaAnimCtrl.GetCurrentAnimationTime()!=0f 
			   && !bussolaAnimCtrl.animation.isPlaying){
				bussolaAnimCtrl.ForwardAnimation();
				bussolaElectricity.SetActive(true);
				bussolaState++;
				compass.animation.Play ("Experimento Fisica Bussola");
				// Resets every clip state of the compass to speed 1.
				foreach (AnimationState aState in compass.animation) {
					aState.speed = 1;
				}
				initStateZero = true;
			}
		}
		
		if(bussolaState == 1 && 
		   !bussolaAnimCtrl.IsPlaying()){
			bussolaElectricity.SetActive(false);
			bussolaAnimCtrl.PlayAnimationPart("TurningOn");
			bussolaAnimCtrl.Pause();
			bussolaState = 0;
		}
	}
	
	
	// estatica

	private bool EstaticaIsOn(){
		if(!estatica.activeInHierarchy)
			return false;
		return true;
	}
	
	/// <summary>
	/// Caches the two stream particle systems and the camera spot, then stops the particles and the
	/// animator so the sink scene starts still. Both particle names must exist, because they are
	/// stopped without checks.
	/// </summary>
	private void EstaticaInitialize(){
		estatica= null;
		foreach(AnimatorControl obj in GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true)){
			if(obj.name == estaticaUsedPrefabName){
				estaticaAnimCtrl = obj;
				estatica= obj.gameObject;
			}
		}
        sceneGOs.Add(estatica);	
		foreach(var part in estatica.GetComponentsInChildren<ParticleSystem>(true)){
			if(part.name.Equals("Filete")) filete = part;
			if(part.name.Equals("Filete_atraido")) fileteAtraido = part;
		}
		foreach (var child in estatica.GetComponentsInChildren<Transform>(true)) {
			if (child.name.Equals("estaticaCameraPos")) {
				estaticaCameraPos = child.gameObject;
			}
		}
		
		filete.Stop();
		fileteAtraido.Stop();
		estaticaAnimCtrl.Stop();
		estaticaState = 0;
		estaticaTotalPlayTime = estaticaAnimCtrl.GetTotalAnimationTime();
        if (estatica.activeInHierarchy) activeSceneGo = estatica;
	}


	/// <summary>
	/// This root is matched by its SelectableObject component rather than by an AnimatorControl.
	/// The controller is then taken from the child "modelo_de_eletrizacao_002".
	/// </summary>
	private void Estatica2Initialize() {
		estatica2 = null;
	    foreach(SelectableObject obj in GameObject.Find("SceneObjects").GetComponentsInChildren<SelectableObject>(true)){
			if(obj.name == estatica2UsedPrefabName){
				estatica2 = obj.gameObject;
			}
		}
        sceneGOs.Add(estatica2);
		foreach (AnimatorControl animctrl in estatica2.GetComponentsInChildren<AnimatorControl>(true)) {
			if (animctrl.name == "modelo_de_eletrizacao_002") {
				estatica2AnimCtrl = animctrl;
			}
		}

		foreach (var child in estatica2.GetComponentsInChildren<Transform>(true))
		{
			if (child.name.Equals("estatica2CameraPos"))
			{
				estatica2CameraPos = child.gameObject;
			}
		}
		estatica2AnimCtrl.Stop();
		if (estatica2.activeInHierarchy) activeSceneGo = estatica2;
	}
	
	//---------------Particle Transitions-------------
	private void ParticleFilete2AtraidoTransition(){
		// A new buffer is allocated on every call. GetParticles fills at most this many, so
		// particles beyond 10000 are not redirected.
		ParticleSystem.Particle[] particles=new ParticleSystem.Particle[10000];
		int liveCount = filete.GetParticles(particles);
		for(int i=0;i<liveCount;i++){
			particles[i].velocity = new Vector3(-0.151f, particles[i].velocity.y, particles[i].velocity.z);
		}		
		filete.Stop();
		filete.enableEmission = false;
		print (fileteAtraido.enableEmission);
		fileteAtraido.enableEmission = true;
		fileteAtraido.Play();
		filete.SetParticles(particles, liveCount);
	}

	/// <summary>
	/// The reverse of the transition above. The attracted stream's particles get an x velocity of
	/// +0.151, and emission moves back to the straight stream.
	/// </summary>
	private void ParticleAtraido2FileteTransition(){
		ParticleSystem.Particle[] particles=new ParticleSystem.Particle[10000];
		int liveCount = fileteAtraido.GetParticles(particles);
		for(int i=0;i<liveCount;i++){
			particles[i].velocity = new Vector3(0.151f, particles[i].velocity.y, particles[i].velocity.z);
		}
		fileteAtraido.Stop();
		fileteAtraido.enableEmission = false;
		filete.enableEmission = true;

		filete.Play();
		fileteAtraido.SetParticles(particles, liveCount);
	}
	//---------------Particle Transitions-------------
	
	private void EstaticaUpdate(){	
		if(estaticaState == 0){	
			filete.enableEmission = false;
			fileteAtraido.enableEmission = false;
			if(estaticaAnimCtrl.GetCurrentAnimationTime()!=0f){
				estaticaState++;
			}
			justStartedToPlay = true;
		
		}
		if(estaticaState == 1){
			if(justStartedToPlay){
				filete.enableEmission = true;
				filete.Play ();
				justStartedToPlay = false;
			}
			if(estaticaAnimCtrl.GetCurrentAnimationTime() >= 2.665062 && estaticaAnimCtrl.GetCurrentAnimationTime() <= 2.7){
				ParticleFilete2AtraidoTransition();	//change the direction of the active particle system	
			}
			if(estaticaAnimCtrl.GetCurrentAnimationTime() == estaticaTotalPlayTime){
				estaticaState++;
			}
		}
		
		if(estaticaState == 2){
			if(estaticaAnimCtrl.GetCurrentAnimationTime() > 0f && estaticaAnimCtrl.GetCurrentAnimationTime() != estaticaTotalPlayTime && estaticaAnimCtrl.IsPlaying()){
				
				ParticleAtraido2FileteTransition();	//change the direction of the active particle system			
				estaticaState = 0;
			}
		}
		

		// Uses the previous frame's time, so the attracted stream stays hidden until one frame
		// after the clock has reached 2.7.
		if(estaticaLastPos < 2.7f){
			fileteAtraido.renderer.enabled = false;
		}
		else{
			fileteAtraido.renderer.enabled = true;
		}
		
		estaticaLastPos = estaticaAnimCtrl.GetCurrentAnimationTime();
	}
	
	//eletrolise

	private void EletroliseInitialize(){
		eletrolise = null;
		
		foreach(AnimatorControl obj in GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true)){
			if(obj.name == eletroliseUsedPrefabName){
				eletroliseAnimCtrl = obj;
				eletrolise = obj.gameObject;
			}
		}
        sceneGOs.Add(eletrolise);	
		foreach (var child in eletrolise.GetComponentsInChildren<Light>(true)) {
			if (child.name.Equals("Point light")) {
				eletroliseLampida = child;
			}
		}
		
		foreach (var child in eletrolise.GetComponentsInChildren<Transform>(true)) {
            if (child.name.Equals("eletroliseCameraPos")) {
                eletroliseCameraPos = child.gameObject;
            }
            if (child.name.Equals("eletroliseCameraPos2")) {
                eletroliseCameraPos2 = child.gameObject;
            }
			if (child.name.Equals("GigaCube")) {
				eletroliseGigaCube = child.gameObject;
			}
		}
		eletroliseLampida.intensity = 0f;
		eletroliseState = 0;
		if(eletrolise.activeInHierarchy) activeSceneGo = eletrolise;
	}
	
	/// <summary>
	/// The lamp is 1 while playing past 1 s and 0 whenever the clock is below 1 s. While paused
	/// past 1 s, it keeps its last value. From 4 s the GigaCube is scaled to 5, and before that it
	/// is scaled to zero, which hides it.
	/// </summary>
	private void EletroliseUpdate(){
		if(eletroliseAnimCtrl.animation.isPlaying && eletroliseAnimCtrl.GetCurrentAnimationTime() > 1f)
			eletroliseLampida.intensity = 1;
		else if (eletroliseAnimCtrl.GetCurrentAnimationTime () < 1f) {
			eletroliseLampida.intensity = 0f;
		}
		if (eletroliseAnimCtrl.GetCurrentAnimationTime () >= 4f) {
			eletroliseGigaCube.transform.localScale = new Vector3 (5f, 5f, 5f);
		} else {
			eletroliseGigaCube.transform.localScale = new Vector3 (0f, 0f, 0f);
		}
		if(eletroliseState == 1){
			if(eletroliseAnimCtrl.GetCurrentAnimationTime() >= 4f){
				
			}
			// In state 1, a controller that has stopped playing is also told to pause.
			if(!eletroliseAnimCtrl.IsPlaying()){
				eletroliseAnimCtrl.Pause();
			}
		}
	}

	//seccaoFio
	
	private void SeccaoFioInitialize(){
		seccaoFio = null;
		foreach(AnimatorControl obj in GameObject.Find("SceneObjects").GetComponentsInChildren<AnimatorControl>(true)){
			if(obj.name == seccaoFioUsedPrefabName){
				seccaoFioAnimCtrl = obj;
				seccaoFio = obj.gameObject;
			}
		}
        sceneGOs.Add(seccaoFio);	
		foreach (var child in seccaoFio.GetComponentsInChildren<Transform>(true)) {
            if (child.name.Equals("SeccaoFioCameraPos")) {
                seccaoFioCameraPos = child.gameObject;
            }
		}
		
		if(seccaoFio.activeInHierarchy) activeSceneGo = seccaoFio;
	}
	
	/// <summary>
	/// Restarts the wire-section animation every time it stops, so it keeps looping as long as this
	/// scene is active.
	/// </summary>
	private void SeccaoFioUpdate(){
		if(!seccaoFioAnimCtrl.IsPlaying ()) {
			print ("showing detail");
			seccaoFioAnimCtrl.Play ();
		}
	}

	protected override void Initialize() {
        // An empty object created at the origin serves as the pivot for the camera angle limits 0,
        // 360, 60 and 90.
        GameObject sceneCenter = new GameObject("SceneCenter");
	    cameraHover.LimitCameraAngles(0, 360, 60, 90, sceneCenter.transform);

        // The list must be created before the scene Initialize calls, because each of them adds
        // its root to it.
        sceneGOs = new List<GameObject>();
		EstaticaInitialize();
		Estatica2Initialize();
		CircuitoChaveInitialize();
		PenduloInitialize();
		EletroscopioInitialize();
		RaiosGamaInitialize();
		MotorInitialize();
		ReostatoInitialize();
		EletroliseInitialize();
		BussolaInitialize();
		SeccaoFioInitialize();
	}

	/// <summary>
	/// Unity calls this every frame. Only the routine that matches activeScene runs, and the
	/// glass-and-wool scene has no per-frame logic.
	/// </summary>
	private void Update(){
		if(activeScene == (int)Scene.estaticaPia)
			EstaticaUpdate();

		if(activeScene == (int)Scene.estaticaVidroeLa)
		{

		}

		if(activeScene == (int)Scene.circuitoChave)
			CircuitoChaveUpdate();
		
		if(activeScene == (int)Scene.pendulo)
			PenduloUpdate();
		
		if(activeScene == (int)Scene.eletroscopio)
			EletroscopioUpdate();
		
		if(activeScene == (int)Scene.raiosGama)
			RaiosGamaUpdate();
		
		if(activeScene == (int)Scene.motor)
			MotorUpdate();
		
		if(activeScene == (int)Scene.reostato)
			ReostatoUpdate();
		
		if(activeScene == (int)Scene.eletrolise)
			EletroliseUpdate();
		
		if(activeScene == (int)Scene.bussola)
			BussolaUpdate();

		if(activeScene == (int)Scene.seccaoFio)
			SeccaoFioUpdate();
	}
	
	/// <summary>
	/// GetParent sorts the click into one of two cases. A click outside any experiment prefab
	/// switches the visible root to the clicked object, or re-centres the camera if that object is
	/// already the active root. A click inside a prefab jumps to that experiment's lesson step
	/// through topicManager and returns. The part and step numbers match the branches of
	/// StepWasSelected, for example the wire section maps to part 4, step 2.
	/// </summary>
	public override void ObjectWasSelected(SelectableObject obj){
		GameObject parentObj = GetParent(obj.gameObject);
		print ("Objeto selecionado " + obj.name);
		print (parentObj);
		if(! parentObj){ //SceneObject
			
			print ("Eh pai de hirearquia");
            selectManager.selected = null;
			// The old root is deactivated before the new one is activated, so only one root is
			// visible at a time.
			if(!activeSceneGo.Equals(obj.gameObject)){
				print ("Nao eh a cena atualmente ativa, trocando de cena:");
				print (activeSceneGo.name + " -> " + obj.name);
				activeSceneGo.SetActive(false);
				activeSceneGo = obj.gameObject;
				activeSceneGo.SetActive(true);
				print ("Cena atualmente ativa " + activeSceneGo.name);
			}
			else{
				CorrectCameraPos(activeScene);
			}
		}
		else{ //Treatment of the objects inside the scene
                if (parentObj == estatica2) topicManager.SelectStep(0, 1, 0);
                if (parentObj == estatica) topicManager.SelectStep(0, 1, 2);
                if (parentObj == circuitoChave) topicManager.SelectStep(0, 4, 0);
                if (parentObj == pendulo) topicManager.SelectStep(0, 2, 0);
                if (parentObj == eletroscopio) topicManager.SelectStep(0, 3, 0);
                if (parentObj == raiosGama) topicManager.SelectStep(0, 0, 0);
                if (parentObj == motor) topicManager.SelectStep(0, 5, 0);
                if (parentObj == reostato) topicManager.SelectStep(0, 6, 0);
                if (parentObj == eletrolise) topicManager.SelectStep(0, 7, 0);
                if (parentObj == bussola) topicManager.SelectStep(0, 8, 0);
                if (parentObj == seccaoFio) topicManager.SelectStep(0, 4, 2);
                return;
        }	
		
        // Reached only from the scene-switch branch. It takes the controller from the new active
        // root, and the "Chave" check then plays the switch-circuit turn-on part.
        animationManager.ShowAnimationMenu(activeSceneGo.GetComponent<AnimatorControl>());

        if(obj.gameObject.name.Equals("Chave")) {
            circuitoChaveAnimCtrl.PlayAnimationPart("TurningOn");
        }
	}
	
    /// <summary>
    /// The experiment root shown by ObjectWasSelected. It is set during Initialize and in
    /// ObjectWasSelected, and ShowOnlyScene does not update it.
    /// </summary>
    private GameObject activeSceneGo;
    /// <summary>
    /// Every experiment root in Initialize order. ShowOnlyScene hides all of them except its
    /// target.
    /// </summary>
    private List<GameObject> sceneGOs;

	/// <summary>
	/// Clears the highlights, then picks an experiment by part number with lesson 0. Most branches
	/// follow the same order: show the scene, set activeScene, fix the animation menu and camera,
	/// focus, reset state, then run the step-specific highlights or playback. activeScene changes
	/// here, so Update switches to the new routine on the next frame.
	/// </summary>
	public override void StepWasSelected(int lesson, int part, int step){
		Debug.Log ("Lesson: " + lesson + "; Part: " + part + "; Step: " + step);
		
		selectManager.UnhighlightAll ();
		
		if(lesson == 0 &&
		   part == 0){
			ShowOnlyScene(raiosGama);
			activeScene = (int)Scene.raiosGama;
			CorrectAnimMenu(activeScene);
			CorrectCameraPos(activeScene);
			selectManager.Focus (raiosGama.GetComponent<SelectableObject>());
			ResetSceneState(raiosGama);
			// The gamma-ray animation starts for every step, and step 0 also highlights the four
			// parts.
			raiosGamaAnimCtrl.Play();
			if(step == 0){
				foreach(var part1 in raiosGamaSelectableChilds){
					if(part1.name == "CaixaChumbo") {
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "yellow");
					}
					if(part1.name == "PlacaFotografica") {
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "green");
					}
					if(part1.name == "PlacaNegativa") {
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "red");
					}
					if(part1.name == "PlacaPositiva") {
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "blue");
					}
				}
			}
		}else if(lesson == 0 &
				 part == 1
				 && step < 2){
			ShowOnlyScene(estatica2);
			activeScene = (int)Scene.estaticaVidroeLa;
			CorrectAnimMenu(activeScene);
			CorrectCameraPos(activeScene);
			selectManager.Focus (estatica2.GetComponent<SelectableObject>());
			ResetSceneState(estatica2);
			if(step == 1){
				foreach(var part1 in estatica2SelectableChilds){
					if(part1.name == "Glass_baar"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "blue");
					}
					if(part1.name == "wool"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "red");
					}
				}
				estatica2AnimCtrl.Play ();
			}
		}else if(lesson == 0 &
				 part == 1
				 && step >= 2){
			ShowOnlyScene(estatica);
			activeScene = (int)Scene.estaticaPia;
			CorrectAnimMenu(activeScene);
			CorrectCameraPos(activeScene);
			selectManager.Focus (estatica.GetComponent<SelectableObject>());
			ResetSceneState(estatica);
			if(step == 2){
				foreach(var part1 in estaticaSelectableChildren){
					if(part1.name == "Pente"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "blue");
					}
				}
			}
			// Only step 3 starts the sink animation. Step 2 just highlights the comb.
			if(step == 3)
				estaticaAnimCtrl.Play ();
		}else if(lesson == 0 &
				 part == 2 ){
			ShowOnlyScene(pendulo);
			activeScene = (int)Scene.pendulo;
			CorrectAnimMenu(activeScene);
			CorrectCameraPos(activeScene);
			selectManager.Focus (pendulo.GetComponent<SelectableObject>());
			ResetSceneState(pendulo);
			if(step == 0){
				foreach(var part1 in penduloSelectableChilds){
					if(part1.name == "EsferaPendulo"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "blue");
					}else if(part1.name == "Bastao"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "red");
					}
				}
			} else {
				penduloAnimCtrl.Play();
			}
		}else if(lesson == 0 &
				 part == 3){
			ShowOnlyScene(eletroscopio);
			activeScene = (int) Scene.eletroscopio;
			CorrectAnimMenu(activeScene);
			CorrectCameraPos(activeScene);
			selectManager.Focus (eletroscopio.GetComponent<SelectableObject>());
			ResetSceneState(eletroscopio);
			if(step == 0){
				foreach(var part1 in eletroscopioSelectableChilds){
					if(part1.name == "Eletroscopio"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "red");
					}else if(part1.name == "Bastao"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "blue");
					}
				}
			}else{
				eletroscopioAnimCtrl.Play();
			}
		}else if(lesson == 0 &
                 part == 4){
			ShowOnlyScene(circuitoChave);
            // Step 2 keeps the switch-circuit scene visible but also shows the wire-section
            // objects and makes them the active scene. SeccaoFioUpdate then loops them from the
            // "Cone" part while the circuit is held in its "On" part. The animation menu is not
            // reloaded in this case.
            if (step == 2)
            {
                foreach (var part1 in seccaoFioSelectableChilds)
                        selectManager.Show(part1.GetComponent<SelectableObject>());
                selectManager.Show(seccaoFio.GetComponent<SelectableObject>());
                ResetSceneState(circuitoChave);
			    activeScene = (int)Scene.seccaoFio;
                seccaoFioAnimCtrl.PlayWholeAnimationFromPart("Cone");
                CorrectCameraPos(activeScene);
                selectManager.Focus(seccaoFio.GetComponent<SelectableObject>());
                circuitoChaveAnimCtrl.PlayAnimationPart("On");

			} else {
				activeScene = (int)Scene.circuitoChave;
				CorrectAnimMenu (activeScene);
				CorrectCameraPos (activeScene);
				ResetSceneState (circuitoChave);
				selectManager.Focus (circuitoChave.GetComponent<SelectableObject> ());
			}
			// Step 1 parks the circuit at its turn-on part and highlights the battery, switch and
			// lamp. The run itself starts when the user plays it.
			if(step == 1){
				circuitoChaveAnimCtrl.PlayAnimationPart("TurningOn");
				foreach(var part1 in circuitoChaveSelectableChilds){
					if(part1.name == "Bateria"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "red");
					}
					if(part1.name == "Chave"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "green");
					}
					if(part1.name == "Lampada"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "blue");
					}
				}
			}
		}else if(lesson == 0 &
				 part == 5){
			ShowOnlyScene(motor);
			activeScene = (int)Scene.motor;
			CorrectAnimMenu(activeScene);
			CorrectCameraPos(activeScene);
			selectManager.Focus(motor.GetComponent<SelectableObject>());
			ResetSceneState(motor);
			// Step 0 shows the static rig: the magnet at its start, the GigaCube at scale 5, the
			// current arrow hidden and the wire turned to a fixed angle. Steps 1 to 3 hide the
			// GigaCube, show the arrow and play a named phase. Step 3 also places the magnet at
			// its end position.
			if (step == 0) {
				ima.transform.position = imaIniPos;
				motorGigaCube.transform.localScale = new Vector3(5, 5, 5);
				motorSetaI.SetActive(false);
				foreach (var parts1 in motorSelectableChilds) {
					if (parts1.name == "Ima") {
						selectManager.HighlightMultiple(parts1.GetComponent<SelectableObject>(),"red");
					}else if(parts1.name == "FioMotor") {
						parts1.transform.eulerAngles = new Vector3(270, 180, 0);
						selectManager.HighlightMultiple(parts1.GetComponent<SelectableObject>(),"green");
					}else if(parts1.name == "Pilha01" || parts1.name == "Pilha02") {
						selectManager.HighlightMultiple(parts1.GetComponent<SelectableObject>(),"blue");
					}
				}
			} else if (step == 1) {
				ima.transform.position = imaIniPos;
				motorAnimCtrl.PlayAnimationAtNormalizedTime(0);
				motorAnimCtrl.PlayAnimationPart("Fase 01 (Loop Inicial)");
				motorGigaCube.transform.localScale = new Vector3(0, 0, 0);
				motorSetaI.SetActive(true);
				foreach (var parts1 in motorSelectableChilds) {
					if (parts1.name.Equals("FioMotor")) {
						parts1.transform.eulerAngles = new Vector3(270, 180, 0);
						break;
					}
				}


			} else if (step == 2) {
				ima.transform.position = imaIniPos;
				motorAnimCtrl.PlayAnimationAtNormalizedTime(0);
				motorAnimCtrl.PlayAnimationPart("Fase 02 (Movimento Ima)");
				motorGigaCube.transform.localScale = new Vector3(0, 0, 0);
				motorSetaI.SetActive(true);
			} else if (step == 3) {
				ima.transform.position = imaFinalPos;
				motorAnimCtrl.PlayAnimationPart("Fase 04 (Loop Fio Girando)");
				motorGigaCube.transform.localScale = new Vector3(0,0,0);
				motorSetaI.SetActive(true);
			}
		}else if(lesson == 0 &
				 part == 6){
			// The rheostat is selected through selectManager rather than shown with ShowOnlyScene
			// and moved to with the camera. Setting activeScene here is what makes ReostatoUpdate
			// run.
			selectManager.Select(reostato.GetComponent<SelectableObject>());
			activeScene = (int)Scene.reostato;
			if(step == 0){
				foreach(var part1 in reostatoSelectableChilds){
					if(part1.name == "Bateria"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "green");
					}else if(part1.name == "Lampada"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "red");
					}else if(part1.name == "Reostato"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "blue");
					}
				}
			}
		}else if(lesson == 0 &
				 part == 7){
			ShowOnlyScene(eletrolise);
			eletroliseState = 0;
			activeScene = (int)Scene.eletrolise;
			CorrectAnimMenu(activeScene);
			CorrectCameraPos(activeScene);
			selectManager.Focus (eletrolise.GetComponent<SelectableObject>());
			ResetSceneState(eletrolise);
			if(step == 0){
				foreach(var part1 in eletroliseSelectableChilds){
					if(part1.name == "Bateria"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "red");
					}else if(part1.name == "Lampada"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "green");
					}else if(part1.name == "bacia"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "blue");
					}
				}
			}
			if(step == 1){
				// Step 1 switches to the second camera spot, measuring the distance from the world
				// origin as CorrectObjects does, and then starts the electrolysis animation.
				cameraHover.distance = eletroliseCameraPos2.transform.position.magnitude;
                cameraHover.maxDist = cameraHover.distance;
                cameraHover.MoveCameraToSpot(eletroliseCameraPos2);
				eletroliseAnimCtrl.Play();
			}
			}else if(lesson == 0 &
			          part == 8){
			ShowOnlyScene(bussola);
			activeScene = (int) Scene.bussola;
			CorrectAnimMenu(activeScene);
			CorrectCameraPos(activeScene);
			selectManager.Focus (bussola.GetComponent<SelectableObject>());
			ResetSceneState(bussola);
			if(step == 0){
				foreach(var part1 in bussolaSelectableChilds){
					if(part1.name == "Bateria"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "red");
					}
					else {
						if(part1.name == "Bussola"){
						selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "green");
						}else if(part1.name == "Chave"){
							selectManager.HighlightMultiple(part1.GetComponent<SelectableObject>(), "blue");
						}
					}
				}
			}
			if(step == 1){
				// The flag is cleared before playing, so the first state-0 pass does not rewind
				// the run that is just starting.
				initStateZero = false;
				bussolaAnimCtrl.Play();
			}
		}
	}
}
