/*
 * Population-lesson counterpart of the geopolitics map manager, built on the same base class and
 * the same table layout: a normalized value string and a display label per country, with "min" and
 * "max" rows bounding the color scale. StepWasSelected first resets the overlays, map color and
 * selection. Then, depending on the step, it shows a table as colors, paints the inspector-set
 * conflitos groups over a gray map, or calls TakeColorFromMap and shows fixed pairs of overlays.
 * Lesson 1 has no branch, so its steps show only the reset state. The overlays array is indexed up
 * to 9, so it needs at least ten entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class GeoPopulacaoUniqueManager : GeografiaMapasUniqueManager 
{
	public SelectableObject map;
	/// <summary>
	/// Country groups and their colors for the conflicts step, lesson 2 part 0.
	/// </summary>
	public CountriesColors[] conflitos;
	
	
	#region Tabelas - Aula Unica
	//tabelas aula unica
	
	private static readonly Dictionary<string, List<string>> populacaoTotal = new Dictionary<string, List<string>>()
	{
		{"Argentina", new List<string>(){"0.01", "40,8 M"}},
		{"Australia", new List<string>(){"0.00", "22,6 M"}},
		{"Brazil", new List<string>(){"0.13", "196,7 M"}},
		{"Canada", new List<string>(){"0.01", "34,5 M"}},
		{"China", new List<string>(){"1.00", "1.344,1 M"}},
		{"France", new List<string>(){"0.03", "65,4 M"}},
		{"Germany", new List<string>(){"0.04", "81,7 M"}},
		{"India", new List<string>(){"0.92", "1.241,5 M"}},
		{"Indonesia", new List<string>(){"0.17", "242,3 M"}},
		{"Italy", new List<string>(){"0.03", "60,8 M"}},
		{"Japan", new List<string>(){"0.08", "127,8 M"}},
		{"South Korea", new List<string>(){"0.02", "49,8 M"}},
		{"Mexico", new List<string>(){"0.07", "114,8 M"}},
		{"Russia", new List<string>(){"0.09", "141,9 M"}},
		{"Saudi Arabia", new List<string>(){"0.00", "28,1 M"}},
		{"South Africa", new List<string>(){"0.02", "50,6 M"}},
		{"Turkey", new List<string>(){"0.04", "73,6 M"}},
		{"United Kingdom", new List<string>(){"0.03", "62,6 M"}},
		{"USA", new List<string>(){"0.22", "311,6 M"}},
		{"min", new List<string>(){"-0.0171","0,0 M"}},
		{"max", new List<string>(){"1.118","1.500,0 M"}},
	};
	
	/// <summary>
	/// Density table. Country values run from 0.00 (Australia, Canada) to 1.00 (South Korea) inside
	/// the -0.0057 to 1.18 range.
	/// </summary>
	private static readonly Dictionary<string, List<string>> densidadePop = new Dictionary<string, List<string>>()
	{
		{"Argentina", new List<string>(){"0.02", "14,8 hab/km2"}},
		{"Australia", new List<string>(){"0.00", "2,9 hab/km2"}},
		{"Brazil", new List<string>(){"0.04", "23,0 hab/km2"}},
		{"Canada", new List<string>(){"0.00", "3,8 hab/km2"}},
		{"China", new List<string>(){"0.28", "143,4 hab/km2"}},
		{"France", new List<string>(){"0.23", "118,8 hab/km2"}},
		{"Germany", new List<string>(){"0.46", "234,6 hab/km2"}},
		{"India", new List<string>(){"0.81", "411,9 hab/km2"}},
		{"Indonesia", new List<string>(){"0.26", "132,4 hab/km2"}},
		{"Italy", new List<string>(){"0.40", "205,6 hab/km2"}},
		{"Japan", new List<string>(){"0.69", "349,7 hab/km2"}},
		{"South Korea", new List<string>(){"1.00", "508,9 hab/km2"}},
		{"Mexico", new List<string>(){"0.11", "58,3 hab/km2"}},
		{"Russia", new List<string>(){"0.01", "8,7 hab/km2"}},
		{"Saudi Arabia", new List<string>(){"0.02", "12,8 hab/km2"}},
		{"South Africa", new List<string>(){"0.08", "41,2 hab/km2"}},
		{"Turkey", new List<string>(){"0.18", "94,5 hab/km2"}},
		{"United Kingdom", new List<string>(){"0.50", "257,2 hab/km2"}},
		{"USA", new List<string>(){"0.06", "33,8 hab/km2"}},
		{"min", new List<string>(){"-0.0057","0 hab/km2"}},
		{"max", new List<string>(){"1.18","600 hab/km2"}},
	};
	#endregion
	
	protected override void Initialize()
	{
		base.Initialize();
		selectManager.Select(map);
	}
	
	public override void StepWasSelected(int lesson, int part, int step)
	{
		print("lesson " + lesson + " part " + part + " step " + step);
		
		foreach(GameObject i in overlays)
		{
			i.SetActive(false);
		}
				
		PutColorOnMap();
		selectManager.Select(map);
		
		#region Estrutura Populacional - Aula Unica
		//aula unica
		//populacao total
		if(lesson == 0 && part == 0 && step == 0)
		{
			// The first step removes the table colors and sets up the same camera view as
			// geopolitics lesson 2. The selection is cleared, the distance is limited to 0.2 to 1,
			// and the camera is moved by 0.8 minus the current distance.
			TakeColorFromMap();
			selectManager.Select(null);
			cameraHover.minDist = 0.2f;
			cameraHover.maxDist = 1f;			
			cameraHover.UpdateDistanceDelta(-cameraHover.distance + 0.8f);
			
			overlays[0].SetActive(true);
			overlays[2].SetActive(true);
		}
		
		if(lesson == 0 && part == 0 && step == 1)
		{
			SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
			
			// Example: China's "1.00" and India's "0.92" are parsed with InvariantCulture and
			// passed to GetColorForValue with min -0.0171 and max 1.118. Any country missing from
			// the table keeps the gray from the line above.
			foreach(string s in populacaoTotal.Keys)
			{
				float nextColor = float.Parse(populacaoTotal[s][0], CultureInfo.InvariantCulture);
				float min = float.Parse(populacaoTotal["min"][0], CultureInfo.InvariantCulture);
				float max = float.Parse(populacaoTotal["max"][0], CultureInfo.InvariantCulture);
				SetCountryColor(s, GetColorForValue(nextColor, min, max));
			}
						
			overlays[4].SetActive(true);
		}
		
		//aula unica
		//densidade demografica
		if(lesson == 0 && part == 1 && step == 0)
		{
			SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
			
			// Same pattern for density. For example, Germany's 0.46 is passed with the range
			// -0.0057 to 1.18, and overlay 5 goes with it.
			foreach(string s in densidadePop.Keys)
			{
				float nextColor = float.Parse(densidadePop[s][0], CultureInfo.InvariantCulture);
				float min = float.Parse(densidadePop["min"][0], CultureInfo.InvariantCulture);
				float max = float.Parse(densidadePop["max"][0], CultureInfo.InvariantCulture);
				SetCountryColor(s, GetColorForValue(nextColor, min, max));
			}
			
			
			overlays[5].SetActive(true);
		}
		#endregion
		
		#region Outras Questoes - Aula Unica
		if(lesson == 2 && part == 0)
		{
			//conflitos
			overlays[8].SetActive(true);
			overlays[9].SetActive(true);
			SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
			
			// Each group's color is set on the first Renderer of every listed country, on the
			// country object or its children, after the gray fill. Only listed countries change
			// from gray.
			foreach(CountriesColors cc in conflitos)
			{
				foreach(GameObject g in cc.countries)
				{
					g.GetComponentInChildren<Renderer>().material.color = cc.color;
				}
			}
		}
		
		if(lesson == 2 && part == 1)
		{
			//guerras no mundo
			TakeColorFromMap();
			overlays[6].SetActive(true);
			overlays[7].SetActive(true);
		}		
		
		//estrutura populacional brasileira
		if(lesson == 3)
		{
			TakeColorFromMap();
			
			overlays[1].SetActive(true);
			overlays[3].SetActive(true);
		}
		#endregion
	}
}
