/*
 * Runs a Unity DNA lesson by showing one group of models at a time under "SceneObjects" and
 * driving their animations from object clicks and lesson steps. Initialize finds each group by
 * name, including inactive ones, and caches it in a field. activeScene is the shared state:
 * ObjectWasSelected and StepWasSelected set it, and Update compares it with lastActiveScene each
 * frame and calls CorrectActiveObjectsInScene, which toggles the groups and the animation menu.
 * Update also shows the annotator collider only in Annotation mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class DNAUniqueManager : UniqueLessonManager
{
	/// <summary>
	/// Scene last applied by Update; Initialize sets it to -1 so the first Update always applies
	/// activeScene.
	/// </summary>
	int lastActiveScene;
	int activeScene;
	SelectableObject lastSelected = null;
	GameObject objBranch = null;
	GameObject lastSelBranch = null;
	GameObject annotatorCollider = null;
	/// <summary>
	/// Cached mode, so Update toggles the annotator collider only when the mode actually changes.
	/// </summary>
	ModeManager.Mode currentMode;

	GameObject modeloBases = null;
	/// <summary>
	/// These name strings are used both to find the objects and, in GetBranch, to compare parent
	/// names.
	/// </summary>
	string modeloBasesGOName = "DNA_Bases";

	GameObject modeloEspiralizado = null;
	string modeloEspiralizadoGOName = "DNA_Espiralizado";

	GameObject rna = null;
	string rnaGOName = "RNA";

	AnimatorControl sinteseRNAAnimCtrl = null;
	AnimatorControl sinteseProteicaAnimCtrl = null;

	GameObject codonDetail = null;
	
	AnimatorControl duplicacaoDNAAnimCtrl = null;
	string transcricaoGOName = "AutoDuplicacao11";
	GameObject transcricao = null;

	SelectableObject modeloEspiralizadoSO = null;
	
	GameObject fita = null;
	/// <summary>
	/// GameObjects of the mesh renderers under "Cena1_001", hidden at the start of each RNA
	/// synthesis step.
	/// </summary>
	List<GameObject> nucleotideos = null;

	GameObject sD = null;
	string sdName = "SentidoDaDuplicacao";
	List<GUIText> numerinhos = null;

	/// <summary>
	/// Walks up the parents until it reaches a known top-level group. A child of "DNA_Bases"
	/// returns modeloBases, and an object parented directly to "SceneObjects" or "RNA" returns
	/// itself. The object must sit somewhere under one of these names, or the walk reaches a null
	/// parent.
	/// </summary>
	GameObject GetBranch(GameObject obj)
	{
		if (obj.transform.parent.name.Equals("SceneObjects") || obj.transform.parent.name.Equals(rnaGOName))
		{
			return obj;
		}
		else if (obj.transform.parent.name.Equals(modeloBasesGOName))
		{
			return modeloBases;
		}
		else if (obj.transform.parent.name.Equals(transcricaoGOName))
		{
			return transcricao;
		}
		else if (obj.transform.parent.name.Equals(rnaGOName))
		{
			return rna;
		}
		else
		{
			return GetBranch (obj.transform.parent.gameObject);		
		}
	}

	void InitializeModeloBases()
	{
		// Passing true includes inactive children, so hidden groups are still found; the break
		// keeps the first match.
		foreach(Transform t in GameObject.Find("SceneObjects").GetComponentsInChildren<Transform>(true))
		{
			if(t.name.Equals(modeloBasesGOName))
			{
				modeloBases = t.gameObject;
				break;
			}
		}
	}

	void InitializeModeloEspiralizado()
	{
		foreach(Transform t in GameObject.Find("SceneObjects").GetComponentsInChildren<Transform>(true))
		{
			if(t.name.Equals(modeloEspiralizadoGOName))
			{
				modeloEspiralizado = t.gameObject;
				break;
			}
		}

		// Needs the search above to have found the model, or modeloEspiralizado is still null
		// here.
		modeloEspiralizadoSO = modeloEspiralizado.GetComponent<SelectableObject>();
	}

	void InitializeTranscricao()
	{
		foreach(Transform t in GameObject.Find("SceneObjects").GetComponentsInChildren<Transform>(true))
		{
			if(t.name.Equals(transcricaoGOName))
			{
				duplicacaoDNAAnimCtrl = t.GetComponent<AnimatorControl>();
				transcricao = t.gameObject;
				break;
			}
		}
		// Played and then paused at once so it doesn't run while hidden; the transcricao case of
		// CorrectActiveObjectsInScene resumes it with Play.
		duplicacaoDNAAnimCtrl.Play ();
		duplicacaoDNAAnimCtrl.Pause ();
	}

	void InitializeRNA()
	{
		// The list is rebuilt on each call, and the loop has no break, so the last transform with
		// each name wins.
		nucleotideos = new List<GameObject>();
		foreach(Transform t in GameObject.Find("SceneObjects").GetComponentsInChildren<Transform>(true))
		{
			if(t.name.Equals(rnaGOName))
			{
				rna = t.gameObject;
			}
			if(t.name.Equals("Cena1_001"))
			{
				sinteseRNAAnimCtrl = t.GetComponent<AnimatorControl>();

				// Without the true argument, only active renderers under "Cena1_001" are
				// collected.
				foreach(MeshRenderer mr in sinteseRNAAnimCtrl.GetComponentsInChildren<MeshRenderer>())
				{
					nucleotideos.Add(mr.gameObject);
				}
			}
			if(t.name.Equals("FitaDNA"))
			{
				fita = t.gameObject;
			}

			if(t.name.Equals("Cena3_003"))
			{
				sinteseProteicaAnimCtrl = t.GetComponent<AnimatorControl>();
			}
			if(t.name.Equals("Detail"))
			{
				codonDetail = t.gameObject;
			}
		}
	}

	void InitializeSD()
	{
		foreach(Transform t in GameObject.Find("SceneObjects").GetComponentsInChildren<Transform>(true))
		{
			if(t.name.Equals(sdName))
			{
				sD = t.gameObject;
			}
			// Every transform is checked. Text meshes showing 3' or 5', or named with "Label", are
			// turned black; reading .material gives that renderer its own material instance.
			TextMesh labelTextMesh = t.GetComponent<TextMesh>();
			if(labelTextMesh)
			{
				if (labelTextMesh.text.Contains("3'") || labelTextMesh.text.Contains("5'") || labelTextMesh.name.Contains("Label"))
				{
					labelTextMesh.GetComponent<MeshRenderer>().material.color = Color.black;
				}
			}
		}
	}

	/// <summary>
	/// Each handled case activates one group and deactivates the others. The animated scenes bind
	/// the animation menu to their controller; the others hide the menu only if animMenu is set.
	/// Unlisted values change nothing.
	/// </summary>
	void CorrectActiveObjectsInScene(int scene)
	{
		switch(scene)
		{
			case (int)Scenes.modeloBases:
			modeloBases.SetActive(true);
			sD.SetActive(false);
			modeloEspiralizado.SetActive(false);
			transcricao.SetActive(false);
			sinteseRNAAnimCtrl.gameObject.SetActive(false);
			sinteseProteicaAnimCtrl.gameObject.SetActive(false);
				if(animationManager.animMenu)
				{
			animationManager.HideAnimationMenu();
				}
			break;
		case (int)Scenes.modeloEspiralizado:
			modeloBases.SetActive(false);
			modeloEspiralizado.SetActive(true);
			transcricao.SetActive(false);
			sD.SetActive(false);
			sinteseRNAAnimCtrl.gameObject.SetActive(false);
			sinteseProteicaAnimCtrl.gameObject.SetActive(false);
				if(animationManager.animMenu)
				{
			animationManager.HideAnimationMenu();
				}
			break;
		case (int)Scenes.transcricao:
			modeloBases.SetActive(false);
			modeloEspiralizado.SetActive(false);
			transcricao.SetActive(true);
			sinteseRNAAnimCtrl.gameObject.SetActive(false);
			// Resumes the duplication animation that InitializeTranscricao left paused.
			duplicacaoDNAAnimCtrl.Play();
			sinteseProteicaAnimCtrl.gameObject.SetActive(false);
			sD.SetActive(false);
			animationManager.ShowAnimationMenu(duplicacaoDNAAnimCtrl);
			break;
		case (int)Scenes.sinteseRNA:
			modeloBases.SetActive(false);
			modeloEspiralizado.SetActive(false);
			transcricao.SetActive(false);
			sinteseRNAAnimCtrl.gameObject.SetActive(true);
			sinteseProteicaAnimCtrl.gameObject.SetActive(false);
			sD.SetActive(false);
			animationManager.ShowAnimationMenu(sinteseRNAAnimCtrl);
			break;
		case (int)Scenes.sinteseProt:
			modeloBases.SetActive(false);
			modeloEspiralizado.SetActive(false);
			transcricao.SetActive(false);
			sinteseRNAAnimCtrl.gameObject.SetActive(false);
			sinteseProteicaAnimCtrl.gameObject.SetActive(true);
			sD.SetActive(false);
				animationManager.ShowAnimationMenu(sinteseProteicaAnimCtrl);
				break;
		// Leaves the current visibility exactly as it is.
		case (int)Scenes.rnaM:
			break;
		case (int)Scenes.sentido:
			modeloBases.SetActive(false);
			modeloEspiralizado.SetActive(false);
			transcricao.SetActive(false);
			sinteseRNAAnimCtrl.gameObject.SetActive(false);
			sinteseProteicaAnimCtrl.gameObject.SetActive(false);
			sD.SetActive(true);
				if(animationManager.animMenu)
				{
			animationManager.HideAnimationMenu();
				}
			break;
		default:
			break;
		}
	}

	#region implemented abstract members of UniqueLessonManager

	protected override void Initialize ()
	{
        // After this rename, a Find for "MainMenuBtn" no longer matches this button.
        GameObject.Find("MainMenuBtn").name = "BiologiaCelularMainBtn";

        annotatorCollider = GameObject.Find("annotatorCollider");
		// Stays hidden until Update sees the mode switch to Annotation.
		annotatorCollider.SetActive (false);
		currentMode = modeManager.GetMode ();

		// All five lookups must complete before any scene is applied, since
		// CorrectActiveObjectsInScene dereferences every cached group.
		InitializeTranscricao ();

		InitializeModeloBases ();

		InitializeRNA ();

		InitializeModeloEspiralizado ();

		InitializeSD ();

		// -1 matches no scene, so the first Update applies modeloEspiralizado.
		lastActiveScene = -1;
		lastSelBranch = null;
		activeScene = (int)Scenes.modeloEspiralizado;
		
	}

	void Update ()
	{
		//verify if active scene has changed
		if (lastActiveScene != activeScene)
		{
			lastActiveScene = activeScene;
			CorrectActiveObjectsInScene(activeScene);
		}
		
		// Only a change of mode touches the collider, so it isn't toggled every frame.
		if(currentMode != modeManager.GetMode ())
		{
			if(modeManager.GetMode () == ModeManager.Mode.Annotation)
			{
				annotatorCollider.SetActive(true);
			}
			else
			{
				annotatorCollider.SetActive(false);
			}
			currentMode = modeManager.GetMode ();
		}
		// The observation distance is 0.5 while the spiral model shows its detail and 0.1
		// otherwise.
		if(activeScene == (int)Scenes.modeloEspiralizado)
		{
			if(modeloEspiralizadoSO.IsShowingDetail())
			{
				modeloEspiralizadoSO.minObservationDistance = 0.5f;
			}
			else
			{
				modeloEspiralizadoSO.minObservationDistance = 0.1f;
			}
		}
	}

	/// <summary>
	/// Maps the clicked object's group to a scene by comparing names. A group that matches no
	/// branch, such as transcricao, leaves activeScene unchanged.
	/// </summary>
	public override void ObjectWasSelected (SelectableObject obj)
	{

		//get high level selected obj
		objBranch = GetBranch (obj.gameObject);

		//set active scene
		if (objBranch.name == modeloBases.name)
		{
			activeScene = (int)Scenes.modeloBases;
		}
		else if (objBranch.name == modeloEspiralizado.name)
		{
			activeScene = (int)Scenes.modeloEspiralizado;
		}
		else if (objBranch.name == sinteseProteicaAnimCtrl.name)
		{
			activeScene = (int)Scenes.sinteseProt;
		}
		else if (objBranch.name == sinteseRNAAnimCtrl.name)
		{
			activeScene = (int)Scenes.sinteseRNA;
		}
		else if (objBranch.name == sdName)
		{
			activeScene = (int)Scenes.sentido;
		}

		if (activeScene != lastActiveScene)
		{
			CorrectActiveObjectsInScene(activeScene);
		}

		// When the selection moves off the spiral model, its detail view is closed before the new
		// group is recorded.
		if (lastSelBranch != objBranch)
		{
			if (lastSelBranch && lastSelBranch.name == modeloEspiralizado.name)
			{
				lastSelBranch.GetComponent<SelectableObject>().ShowDetail(false);
			}
			lastSelBranch = objBranch;
		}
	}

	/// <summary>
	/// Only lesson 0 is handled, with parts 0 to 3. Any other combination just clears the
	/// highlights.
	/// </summary>
	public override void StepWasSelected (int lesson, int part, int step)
	{
		Debug.Log ("Lesson: " + lesson + " part: " + part + " step: " + step);

		// Clears the previous step's colored highlights so they don't carry over into this step.
		selectManager.UnhighlightAll ();

		if (lesson == 0 && part == 0)
		{
			if(step == 0)
			{
				selectManager.Select(modeloEspiralizado.GetComponent<SelectableObject>());
				modeloEspiralizado.GetComponent<SelectableObject>().ShowDetail(false);
			}

			if(step == 1)
			{
				selectManager.Select(modeloEspiralizado.GetComponent<SelectableObject>());
				modeloEspiralizado.GetComponent<SelectableObject>().ShowDetail(true);
			}

			if(step == 2)
			{
				selectManager.Select(modeloBases.GetComponent<SelectableObject>());
				// Limits camera angles around the spiral model's center while the base model is
				// shown.
				cameraHover.LimitCameraAngles(-30f, 30f, -45f, 45f, modeloEspiralizado.GetComponent<SelectableObject>().GetCenter().transform);
			}

			if(step == 3)
			{
				selectManager.Select(modeloBases.GetComponent<SelectableObject>());
				selectManager.HighlightMultiple(GameObject.Find("Purinas").GetComponent<SelectableObject>(), "blue");
				selectManager.HighlightMultiple(GameObject.Find("Primidinas").GetComponent<SelectableObject>(), "red");
			}

			// ObjectWasSelected has no branch for transcricao, so this step sets and applies the
			// scene itself and restarts the duplication at time 0.
			if(step == 5)
			{
				selectManager.Select(transcricao.GetComponent<SelectableObject>());
				activeScene = (int)Scenes.transcricao;
				CorrectActiveObjectsInScene(activeScene);
				duplicacaoDNAAnimCtrl.PlayAnimationAtNormalizedTime(0f);
			}

			if(step == 4)
			{
				selectManager.Select(sD.GetComponent<SelectableObject>());
			}
		}

		if (lesson == 0 && part == 1)
		{
			print(nucleotideos.Count);
			// Rewinds RNA synthesis to its start, hides the nucleotides and stops, which leaves
			// the starting frame on screen.
			if(step == 0)
			{
				selectManager.Select(sinteseRNAAnimCtrl.GetComponent<SelectableObject>());
				sinteseRNAAnimCtrl.PlayAnimationAtNormalizedTime(0f);
				foreach(GameObject obj in nucleotideos)
				{
					obj.SetActive(false);
				}
				sinteseRNAAnimCtrl.Stop();
			}

			// Steps 1 and 2 hide the nucleotides again before playing their named part of the
			// animation.
			if(step == 1)
			{
				selectManager.Select(sinteseRNAAnimCtrl.GetComponent<SelectableObject>());
				foreach(GameObject obj in nucleotideos)
				{
					obj.SetActive(false);
				}
				sinteseRNAAnimCtrl.PlayAnimationPart("Parte1");
			}

			if(step == 2)
			{
				selectManager.Select(sinteseRNAAnimCtrl.GetComponent<SelectableObject>());
				foreach(GameObject obj in nucleotideos)
				{
					obj.SetActive(false);
				}
				sinteseRNAAnimCtrl.PlayAnimationPart("Parte2");
			}
		}

		// Every step of part 3 first makes sure the protein synthesis object is selected, compared
		// by name, and that its detail is closed. It then forces the protein scene.
		if (lesson == 0 && part == 3)
		{
            if (selectManager.selected == null || selectManager.selected.name != sinteseProteicaAnimCtrl.name)
            {
                selectManager.Select(sinteseProteicaAnimCtrl.GetComponent<SelectableObject>());
            }

            //disable the object detail that disapears
            if (sinteseProteicaAnimCtrl.GetComponent<SelectableObject>().IsShowingDetail())
            {
                sinteseProteicaAnimCtrl.GetComponent<SelectableObject>().ShowDetail(false);
            }

            activeScene = (int)Scenes.sinteseProt;
			CorrectActiveObjectsInScene(activeScene);

			// Steps 0 and 1 both rewind to the start and pause.
			if(step == 0)
			{
				sinteseProteicaAnimCtrl.PlayAnimationAtNormalizedTime(0f);
				sinteseProteicaAnimCtrl.Pause();
			}
			
			if(step == 1)
			{
				sinteseProteicaAnimCtrl.PlayAnimationAtNormalizedTime(0f);
				sinteseProteicaAnimCtrl.Pause();
			}
			
			// Steps 2 to 4 play the named parts "inicio", "Extensao" and "termino" of the same
			// controller.
			if(step == 2)
			{
				sinteseProteicaAnimCtrl.PlayAnimationPart("inicio");
			}
			
			if(step == 3)
			{
				sinteseProteicaAnimCtrl.PlayAnimationPart("Extensao");
			}
			
			if(step == 4)
			{
				sinteseProteicaAnimCtrl.PlayAnimationPart("termino");
			}
		}

		// Part 2 first closes the mRNA and protein details so each step starts without them; steps
		// 2 to 4 reopen the protein detail.
		if (lesson == 0 && part == 2)
		{
			SelectableObject mrnaSO = GameObject.Find("mRNA").GetComponent<SelectableObject>();
			if (mrnaSO.IsShowingDetail())
			{
				mrnaSO.ShowDetail(false);
			}
			SelectableObject proteineSO = sinteseProteicaAnimCtrl.GetComponent<SelectableObject>();
			if (proteineSO.IsShowingDetail())
			{
				proteineSO.ShowDetail(false);
			}

			if (step == 2)
			{
				sinteseProteicaAnimCtrl.PlayAnimationAtNormalizedTime(0f);
				sinteseProteicaAnimCtrl.Pause();
				mrnaSO.GetComponent<SelectableObject>().ShowDetail(true);
				selectManager.Select(GameObject.Find("Codon").GetComponent<SelectableObject>());
				proteineSO.ShowDetail(true);
			}
			
			if(step == 0)
			{
				selectManager.Select(sinteseProteicaAnimCtrl.GetComponent<SelectableObject>());
				sinteseProteicaAnimCtrl.PlayAnimationAtNormalizedTime(0f);
				sinteseProteicaAnimCtrl.Pause();
			}
			
			if(step == 1)
			{
				selectManager.Select(sinteseRNAAnimCtrl.GetComponent<SelectableObject>());
				selectManager.HighlightMultiple(GameObject.Find("rnar").GetComponent<SelectableObject>(), "purple");
				// Shows RNA synthesis at 99% of its length, almost finished, while the "rnar"
				// object is highlighted purple.
				sinteseRNAAnimCtrl.PlayAnimationAtNormalizedTime(0.99f);
			}
			
			if(step == 4)
			{
				sinteseProteicaAnimCtrl.PlayAnimationAtNormalizedTime(0f);
				sinteseProteicaAnimCtrl.Stop ();
				selectManager.Select(sinteseProteicaAnimCtrl.GetComponent<SelectableObject>());
				// The tRNA is highlighted and then selected after the protein object, so it ends
				// as the current selection.
				SelectableObject trnaSO = GameObject.Find("tRNA").GetComponent<SelectableObject>();
				selectManager.HighlightMultiple(trnaSO, "green");
				selectManager.Select(trnaSO);
				proteineSO.ShowDetail(true);
			}
			
			if(step == 3)
			{
				sinteseProteicaAnimCtrl.PlayAnimationAtNormalizedTime(0f);
				sinteseProteicaAnimCtrl.Pause ();
				selectManager.Select(sinteseProteicaAnimCtrl.GetComponent<SelectableObject>());
				// Same pattern as step 4, but with mRNA highlighted in red.
				SelectableObject mrnaSOd = GameObject.Find("mRNA").GetComponent<SelectableObject>();
				selectManager.HighlightMultiple(mrnaSOd, "red");
				selectManager.Select(mrnaSOd);
				proteineSO.ShowDetail(true);
			}
		}
	}

	#endregion

	/// <summary>
	/// Scene ids used by activeScene. They start at 1, so -1 never collides with a real scene.
	/// </summary>
	enum Scenes
	{
		nocontext = -1,
		modeloBases = 1,
		modeloEspiralizado = 2,
		transcricao = 3,
		sinteseRNA = 4,
		sinteseProt = 5,
		rnaM = 6,
		sentido = 7
	}
}
