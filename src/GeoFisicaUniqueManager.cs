/*
 * Drives the physical-geography lesson scene. On each lesson step it hides every item and detail
 * object, clears all highlights and puts the regular globe texture back, then turns on and selects
 * only what that lesson, part and step need. Because StepWasSelected always resets first, no
 * branch has to undo what another branch did. ObjectWasSelected keeps only one entry of items
 * active when a selection arrives, and maps the detail objects at indices 0, 9 and 10 back to the
 * item they belong to. The inspector arrays must be long enough for the fixed indices used: four
 * items, eleven details and nine highlights.
 */
using UnityEngine;

public class GeoFisicaUniqueManager : UniqueLessonManager 
{	
	public GameObject[] items;
	public GameObject[] details;
	public Texture regularGlobe;
	public Texture tectonicalGlobe;
	/// <summary>
	/// Renderers whose main texture is swapped between the two globe textures. Every reset sets
	/// them to regularGlobe, and only lesson 0 part 1 sets tectonicalGlobe.
	/// </summary>
	public Renderer[]dinamicTextureElements;
	public SelectableObject[] highlights;
	
	protected override void Initialize ()
	{
		// GameObject.Find only finds active objects by name, so the menu button must be active
		// when Initialize runs.
		GameObject.Find("MainMenuBtn").name = "GeoMainBtn";
		selectManager.Select(items[0].GetComponent<SelectableObject>());
		
		foreach(Renderer r in dinamicTextureElements)
		{
			r.material.mainTexture = regularGlobe;
		}
	}
	
	public override void StepWasSelected(int lesson, int part, int step)
	{
		print("lesson " + lesson + " part " + part + " step " + step);
		
		foreach(GameObject i in items)
		{
			i.SetActive(false);
		}
		
		foreach(GameObject i in details)
		{
			i.SetActive(false);
		}
		
		foreach(SelectableObject i in highlights)
		{
			i.Highlight(false, string.Empty);
		}
				
		foreach(Renderer r in dinamicTextureElements)
		{
			r.material.mainTexture = regularGlobe;
		}
		
		// Each branch below relies on the reset above having run. A step that no branch matches,
		// such as lesson 2 part 1 step 2, leaves the scene in that reset state.
		if(lesson == 0 && part == 0)
		{
			selectManager.Select(items[1].GetComponent<SelectableObject>());
			
			// Steps 1 and 2 color the same five highlights and differ only at indices 2 and 3.
			// Step 0 selects the item with no highlights.
			if(step == 1)
			{
				highlights[0].Highlight(true, "blue");
				highlights[1].Highlight(true, "yellow");
				highlights[2].Highlight(true, "yellow");
				highlights[3].Highlight(true, "red");
				highlights[4].Highlight(true, "red");
			}
			
			if(step == 2)
			{
				highlights[0].Highlight(true, "blue");
				highlights[1].Highlight(true, "yellow");
				highlights[2].Highlight(true, "purple");
				highlights[3].Highlight(true, "pink");
				highlights[4].Highlight(true, "red");
			}
		}
		
		//aula sobre tectonica de placas
		else if(lesson == 0 && part == 1)
		{
			foreach(Renderer r in dinamicTextureElements)
			{
				r.material.mainTexture = tectonicalGlobe;
			}
			
			if(step == 0 || step == 1)
			{
				selectManager.Select(items[0].GetComponent<SelectableObject>());
			}
			
			else if(step == 2)
			{
				selectManager.Select(items[1].GetComponent<SelectableObject>());
			}
		}
		
		//clima brasileiro
		else if(lesson == 1 && part == 0)
		{
			selectManager.Select(items[3].GetComponent<SelectableObject>());
			
			// Each step from 1 to 4 highlights and selects one object, so step n uses highlights[n
			// + 4]. For example, step 3 uses highlights[7].
			if(step == 1)
			{
				highlights[5].Highlight(true, "blue");
				selectManager.Select(highlights[5]);
			}
			
			else if(step == 2)
			{
				highlights[6].Highlight(true, "blue");
				selectManager.Select(highlights[6]);
			}
			
			else if(step == 3)
			{
				highlights[7].Highlight(true, "blue");
				selectManager.Select(highlights[7]);
			}
		
			else if(step == 4)
			{
				highlights[8].Highlight(true, "blue");
				selectManager.Select(highlights[8]);
			}
		}
		
		
		//aula sobre relevo brasileiro
		else if(lesson == 2 && part == 0)
		{
			selectManager.Select(items[3].GetComponent<SelectableObject>());
			selectManager.Select(details[10].GetComponent<SelectableObject>());
		}
		
		//aula sobre relevo brasileiro
		else if(lesson == 2 && part == 1 && step == 0)
		{
			selectManager.Select(items[0].GetComponent<SelectableObject>());
			selectManager.Select(details[0].GetComponent<SelectableObject>());
		}
		
		//aula sobre relevo brasileiro
		else if(lesson == 2 && part == 1 && step == 1)
		{
			selectManager.Select(items[3].GetComponent<SelectableObject>());
			selectManager.Select(details[9].GetComponent<SelectableObject>());
		}
		
		//aula sobre relevo brasileiro
		else if(lesson == 2 && part == 2)
		{
			selectManager.Select(items[2].GetComponent<SelectableObject>());
			// Here detail objects are switched on directly instead of being selected. The reset at
			// the top of the method turns them off again on the next step.
			details[1].SetActive(true);
			details[2].SetActive(true);
		}
		
		//aula sobre relevo brasileiro
		else if(lesson == 2 && part == 3)
		{
			selectManager.Select(items[2].GetComponent<SelectableObject>());
			
			if(step == 0)
			{
				details[3].SetActive(true);
				details[4].SetActive(true);
			}
			
			if(step == 1)
			{
				details[5].SetActive(true);
				details[6].SetActive(true);
			}
		}
		//BIOMAS Aula Unica
		else if(lesson == 3)
		{
			selectManager.Select(items[0].GetComponent<SelectableObject>());
		}
		//Hidrografia-Fisica Aula Unica
		else if(lesson == 4)
		{
			selectManager.Select(items[2].GetComponent<SelectableObject>());
			details[7].SetActive(true);
			details[8].SetActive(true);
		}
	}
	
	public override void ObjectWasSelected(SelectableObject obj)
	{
		// If obj belongs to one of the items, every other item is deactivated and the method
		// returns, so the detail checks below run only for objects outside the items array. The
		// matching item itself is not activated here.
		foreach(GameObject item in items)
		{
			if(item.GetComponent<SelectableObject>() == obj)
			{
				foreach(GameObject i in items)
				{
					if(i != item)
					{
						i.gameObject.SetActive(false);
					}
				}
				return;
			}
		}
		
		
		// Selecting detail 0 leaves only items[0] active, and detail 9 or 10 leaves only items[3].
		// These are the same item and detail pairs that StepWasSelected selects together.
		if(obj == details[0].GetComponent<SelectableObject>())
		{
			foreach(GameObject i in items)
			{
				if(i == items[0])
				{
					i.SetActive(true);
				}
				
				else
				{
					i.SetActive(false);
				}
			}
		}
		
		if(obj == details[9].GetComponent<SelectableObject>() || obj == details[10].GetComponent<SelectableObject>())
		{
			foreach(GameObject i in items)
			{
				if(i == items[3])
				{
					i.SetActive(true);
				}
				
				else
				{
					i.SetActive(false);
				}
			}
		}
	}
}
