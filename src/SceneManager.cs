/*
 * Sets the loading image for the interface language when a scene starts and turns menu button
 * names into scene loads. ButtonClicked either quits, opens an external store page, or stores a
 * target scene name and loads it. Names it does not know do nothing. Before loading,
 * LoadLevelWithProgressBar leaves only the panel and its Loading children visible, and it does
 * this only when started from one of the menu scenes it lists.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {

	/// <summary>
	/// Scene to load next; it starts as the current scene and is overwritten by each scene button
	/// in ButtonClicked.
	/// </summary>
	private string currScene;
	/// <summary>
	/// Root of the menu UI whose children are hidden before a load from a menu scene.
	/// </summary>
	private GameObject panel;

	// Use this for initialization
	void Start () {
		// loadedLevelName holds the scene that is running now.
		currScene = Application.loadedLevelName;
		panel = GameObject.Find("Panel");

		// Scenes without a "LoadingMenu" skip this; Portuguese gets the "LoadingImage"
		// sprite, all others "LoadingImage_en".
		if (GameObject.Find("LoadingMenu") != null)
		{
			// Passing true also reaches sprites that are inactive at start, so the image is set
			// before the loading view is shown.
			foreach(UISprite sprite in GameObject.Find("LoadingMenu").GetComponentsInChildren<UISprite>(true))
			{
				if(sprite.name == "LoadingSprite")
				{
					if (SelectableObjectsDisplayNames.GetLanguage () == Language.Portuguese)
						sprite.spriteName = "LoadingImage";
					else
						sprite.spriteName = "LoadingImage_en";
				}
			}
		}
	}

	/// <summary>
	/// One else-if chain matches button names exactly; each scene branch stores a scene name and
	/// calls LoadLevelWithProgressBar, so adding a scene means adding a branch with both steps.
	/// </summary>
	public void ButtonClicked(string buttonName) 
	{	
		if (buttonName == "MainMenuBtn")
		{
			currScene = "Main";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "CloseAppBtn")
		{	
			// Quits without loading a scene; Application.Quit has no effect in the editor.
			Application.Quit();			
		}
		else if (buttonName == "LinkToStoreBtn")
		{
			// Opens an external page and stays in the current scene.
			Application.OpenURL("https://play.google.com/store/apps/developer?id=DradeVo+Inc.");
		}
		//Body System
		else if (buttonName == "AnatomiaBtn")
		{
			currScene = "CorpoHumano";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "DigestorioBtn")
		{
			currScene = "SistemaDigestorio";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "CirculatorioBtn")
		{
			currScene = "SistemaCirculatorio";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "EsqueleticoBtn")
		{
			currScene = "SistemaEsqueletico";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "NervosoBtn")
		{
			currScene = "SistemaNervoso";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "RespiratorioBtn")
		{
			currScene = "SistemaRespiratorio";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "MuscularBtn")
		{
			currScene = "SistemaMuscular";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "ExcretorBtn")
		{
			currScene = "SistemaExcretor";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "LinfaticoBtn")
		{
			currScene = "SistemaLinfatico";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "SensorialBtn")
		{
			currScene = "SistemaSensorial";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "EndocrinoBtn")
		{
			currScene = "SistemaEndocrino";
			LoadLevelWithProgressBar();
		}		
		else if (buttonName == "TegumentarioBtn")
		{
			currScene = "SistemaTegumentario";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "ReprodutorBtn")
		{
			currScene = "SistemaReprodutor";
			LoadLevelWithProgressBar();
		}
		//Geography		
		else if (buttonName == "GeoMainBtn")
		{
			currScene = "GeografiaMain";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "CartografiaBtn")
		{
			currScene = "Cartografia";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "GeoFisicaBtn")
		{
			currScene = "GeografiaFisica";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "GeoPopulacaoBtn")
		{
			currScene = "GeografiaHumanaPopulacao";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "GeoSociedadeBtn")
		{
			currScene = "GeografiaHumanaSociedade";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "GeoPoliticaBtn")
		{
			currScene = "GeografiaHumanaPolitica";
			LoadLevelWithProgressBar();
		}
		//World History
		else if (buttonName == "HistoriaMundialMainBtn")
		{
			currScene = "HistoriaMundialMain";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "AntigaBtn")
		{
			currScene = "TimelineHistoriaAntiga";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "MediaBtn")
		{
			currScene = "TimelineHistoriaMedia";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "ModernaBtn")
		{
			currScene = "TimelineHistoriaModerna";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "ContemporaneaBtn")
		{
			currScene = "TimelineHistoriaContemporanea";
			LoadLevelWithProgressBar();
		}
		//Cell Biology
		else if (buttonName == "BiologiaCelularMainBtn")
		{
			currScene = "BiologiaCelularMain";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "CelulaBtn")
		{
			currScene = "BiologiaCelular";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "DNABtn")
		{
			currScene = "DNA";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "DivisaoBtn")
		{
			currScene = "DivisaoCelular";
			LoadLevelWithProgressBar();
		}
		//Physics and Mechanics
		else if (buttonName == "FisMecMainBtn")
		{
			currScene = "MecanicaMain";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "ColisoesBtn")
		{
			currScene = "Colisoes";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "MovimentoObliquoBtn")
		{
			currScene = "movimento_obliquo";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "MovimentoRetilineoBtn")
		{
			currScene = "movimento_retilineo";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "VetoresBtn")
		{
			currScene = "Vetorial";
			LoadLevelWithProgressBar();
		}
		//Cell Types
		else if (buttonName == "CelulaBacterianaBtn")
		{
			currScene = "CelulaBacteriana";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "CelulaAnimalBtn")
		{
			currScene = "CelulaAnimal";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "CelulaVegetalBtn")
		{
			currScene = "CelulaVegetal";
			LoadLevelWithProgressBar();
		}
		//Chemistry
		else if (buttonName == "LaboratorioQuimicaBtn")
		{
			currScene = "LaboratorioQuimica";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "RutherfordBtn")
		{
			currScene = "Rutherford";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "AtomicModelsBtn")
		{
			currScene = "Atomos";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "BondsBtn")
		{
			currScene = "LigacoesQuimicas";
			LoadLevelWithProgressBar();
		}
		else if (buttonName == "PeriodicTableBtn")
		{
			currScene = "TabelaPeriodica";
			LoadLevelWithProgressBar();
		}
		//Chemistry and Physics
		else if (buttonName == "ModelosAtomicosBtn")
		{
			currScene = "ModelosAtomicosMain";
			LoadLevelWithProgressBar();
		}
	}

	private void LoadLevelWithProgressBar()
	{
		// Only these menu scenes get the loading view; from any other scene the load below runs
		// without touching the panel.
		if (Application.loadedLevelName == "Main" || 
			Application.loadedLevelName == "CorpoHumano" ||
		    Application.loadedLevelName == "CorpoHumanoDemoMain" ||
			Application.loadedLevelName == "GeografiaMain" ||
		    Application.loadedLevelName == "HistoriaMundialMain" ||
		    Application.loadedLevelName == "BiologiaCelularMain" ||
			Application.loadedLevelName == "ModelosAtomicosMain")
		{
			foreach(Transform child in panel.GetComponentsInChildren(typeof(Transform), true))
			{
				// Contains matches any name with Loading in it, and the panel itself stays active
				// so its shown children can appear.
				if (child.gameObject.name.Contains("Loading") || child.gameObject == panel)
				{							
					child.gameObject.SetActive(true);
				}
				else
				{
					child.gameObject.SetActive(false);
				}
			}
		}

		// Runs for every scene button, whether or not the panel was changed above.
		Application.LoadLevel(currScene);
	}
}
