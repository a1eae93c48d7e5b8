/*
 * Colors a world map with per-country statistics for the geopolitics lesson steps. Four static
 * tables each hold, for every country name, a normalized value and a display label, plus "min" and
 * "max" rows that bound the color scale. StepWasSelected always starts by hiding every overlay,
 * calling PutColorOnMap and selecting the map. Then, depending on lesson, part and step, it grays
 * the whole map, recolors countries from one table or from the inspector-set internetMap groups,
 * and switches on the matching overlays. The map-coloring calls, the overlays array and the camera
 * come from the base class GeografiaMapasUniqueManager, and this class chooses what to show for
 * each step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class GeoPoliticaUniqueManager : GeografiaMapasUniqueManager
{
	public SelectableObject map;
	/// <summary>
	/// Groups of countries with one color per group, set in the inspector and painted in lesson 3.
	/// </summary>
	public CountriesColors[] internetMap;
	
	/// <summary>
	/// The layout is shared by all four tables. Element 0 is the value written with a dot decimal
	/// point, and country values run from 0.00 to 1.00 in each table. Element 1 is a label in
	/// Portuguese number format, and the code here reads only element 0. The "min" and "max" rows
	/// sit a little outside 0 to 1 (here -0.0659 and 1.2015) and are passed as the range to
	/// GetColorForValue.
	/// </summary>
	private static readonly Dictionary<string, List<string>> gastoMilitar = new Dictionary<string, List<string>>()
	{
		{"Argentina", new List<string>(){"0.03", "0,74% do PIB"}},
		{"Australia", new List<string>(){"0.17", "1,86% do PIB"}},
		{"Brazil", new List<string>(){"0.12", "1,43% do PIB"}},
		{"Canada", new List<string>(){"0.11", "1,42% do PIB"}},
		{"China", new List<string>(){"0.18", "1,95% do PIB"}},
		{"France", new List<string>(){"0.22", "2,25% do PIB"}},
		{"Germany", new List<string>(){"0.10", "1,31% do PIB"}},
		{"India", new List<string>(){"0.26", "2,58% do PIB"}},
		{"Indonesia", new List<string>(){"0.02", "0,67% do PIB"}},
		{"Italy", new List<string>(){"0.13", "1,57% do PIB"}},
		{"Japan", new List<string>(){"0.06", "1,02% do PIB"}},
		{"South Korea", new List<string>(){"0.28", "2,76% do PIB"}},
		{"Mexico", new List<string>(){"0.00", "0,52% do PIB"}},
		{"Russia", new List<string>(){"0.42", "3,87% do PIB"}},
		{"Saudi Arabia", new List<string>(){"1.00", "8,41% do PIB"}},
		{"South Africa", new List<string>(){"0.09", "1,25% do PIB"}},
		{"Turkey", new List<string>(){"0.23", "2,31% do PIB"}},
		{"United Kingdom", new List<string>(){"0.26", "2,59% do PIB"}},
		{"USA", new List<string>(){"0.53", "4,71% do PIB"}},
		{"min", new List<string>(){"-0.0659","0% do PIB"}},
		{"max", new List<string>(){"1.2015","10% do PIB"}},
	};
	
	private static readonly Dictionary<string, List<string>> contingenteMilitar = new Dictionary<string, List<string>>()
	{
		{"Argentina", new List<string>(){"0.02", "104.340 pessoas"}},
		{"Australia", new List<string>(){"0.00", "56.552 pessoas"}},
		{"Brazil", new List<string>(){"0.23", "713.480 pessoas"}},
		{"Canada", new List<string>(){"0.00", "65.700 pessoas"}},
		{"China", new List<string>(){"1.00", "2.945.000 pessoas"}},
		{"France", new List<string>(){"0.10", "341.967 pessoas"}},
		{"Germany", new List<string>(){"0.07", "251.465 pessoas"}},
		{"India", new List<string>(){"0.89", "2.625.586 pessoas"}},
		{"Indonesia", new List<string>(){"0.18", "582.000 pessoas"}},
		{"Italy", new List<string>(){"0.10", "359.378 pessoas"}},
		{"Japan", new List<string>(){"0.07", "260.382 pessoas"}},
		{"South Korea", new List<string>(){"0.21", "659.500 pessoas"}},
		{"Mexico", new List<string>(){"0.10", "331.750 pessoas"}},
		{"Russia", new List<string>(){"0.48", "1.430.000 pessoas"}},
		{"Saudi Arabia", new List<string>(){"0.07", "249.000 pessoas"}},
		{"South Africa", new List<string>(){"0.01", "77.153 pessoas"}},
		{"Turkey", new List<string>(){"0.19", "612.800 pessoas"}},
		{"United Kingdom", new List<string>(){"0.04", "174.020 pessoas"}},
		{"USA", new List<string>(){"0.52", "1.569.417 pessoas"}},
		{"min", new List<string>(){"-0.0196", "0 pessoas"}},
		{"max", new List<string>(){"1.019", "3.000.000 pessoas"}},
	};
	
	private static readonly Dictionary<string, List<string>> PIB = new Dictionary<string, List<string>>()
	{
		{"Argentina", new List<string>(){"0.00","446,0 US$ B"}},
		{"Australia", new List<string>(){"0.07", "1.371,8 US$ B"}},
		{"Brazil", new List<string>(){"0.14", "2.476,7 US$ B"}},
		{"Canada", new List<string>(){"0.09", "1.736,1 US$ B"}},
		{"China", new List<string>(){"0.47", "7.318,5 US$ B"}},
		{"France", new List<string>(){"0.16", "2.773,0 US$ B"}},
		{"Germany", new List<string>(){"0.22", "3.570,6 US$ B"}},
		{"India", new List<string>(){"0.10", "1.848,0 US$ B"}},
		{"Indonesia", new List<string>(){"0.03", "846,8 US$ B"}},
		{"Italy", new List<string>(){"0.12", "2.194,8 US$ B"}},
		{"Japan", new List<string>(){"0.37", "5.867,2 US$ B"}},
		{"South Korea", new List<string>(){"0.05", "1.116,2 US$ B"}},
		{"Mexico", new List<string>(){"0.05", "1.155,3 US$ B"}},
		{"Russia", new List<string>(){"0.10", "1.857,8 US$ B"}},
		{"Saudi Arabia", new List<string>(){"0.01", "576,8 US$ B"}},
		{"South Africa", new List<string>(){"0.00", "408,2 US$ B"}},
		{"Turkey", new List<string>(){"0.02", "773,1 US$ B"}},
		{"United Kingdom", new List<string>(){"0.14", "2.431,6 US$ B"}},
		{"USA", new List<string>(){"1.00", "15.094,0 US$ B"}},
		{"min", new List<string>(){"-0.0304", "0 US$ B"}},
		{"max", new List<string>(){"1.3349","20.000,0 US$ B"}},
	};	
	
	private static readonly Dictionary<string, List<string>> perCapitaPIB = new Dictionary<string, List<string>>()
	{
		{"Argentina", new List<string>(){"0.16", "10,9 US$ milhares"}},
		{"Australia", new List<string>(){"1.00", "60,6 US$ milhares"}},
		{"Brazil", new List<string>(){"0.19", "12,6 US$ milhares"}},
		{"Canada", new List<string>(){"0.83", "50,3 US$ milhares"}},
		{"China", new List<string>(){"0.07", "5,4 US$ milhares"}},
		{"France", new List<string>(){"0.69", "42,4 US$ milhares"}},
		{"Germany", new List<string>(){"0.71", "43,7 US$ milhares"}},
		{"India", new List<string>(){"0.00","1,5 US$ milhares"}},
		{"Indonesia", new List<string>(){"0.03", "3,5 US$ milhares"}},
		{"Italy", new List<string>(){"0.59", "36,1 US$ milhares"}},
		{"Japan", new List<string>(){"0.75", "45,9 US$ milhares"}},
		{"South Korea", new List<string>(){"0.35", "22,4 US$ milhares"}},
		{"Mexico", new List<string>(){"0.14", "10,1 US$ milhares"}},
		{"Russia", new List<string>(){"0.20", "13,1 US$ milhares"}},
		{"Saudi Arabia", new List<string>(){"0.32", "20,5 US$ milhares"}},
		{"South Africa", new List<string>(){"0.11", "8,1 US$ milhares"}},
		{"Turkey", new List<string>(){"0.15", "10,5 US$ milhares"}},
		{"United Kingdom", new List<string>(){"0.63", "38,8 US$ milhares"}},
		{"USA", new List<string>(){"0.79", "48,4 US$ milhares"}},
		{"min", new List<string>(){"-0.0254", "0 US$ milhares"}},
		{"max", new List<string>(){"1.159", "70,0 US$ milhares"}},
	};		
	
	protected override void Initialize()
	{
		base.Initialize();
		// The map is the object selected when the scene starts, after the base setup has run.
		selectManager.Select(map);
	}
	
	public override void StepWasSelected(int lesson, int part, int step)
	{
		// Each step starts from the same state: all overlays off, PutColorOnMap called and the map
		// selected again. Only then does a branch below change anything.
		foreach(GameObject i in overlays)
		{
			i.SetActive(false);
		}
				
		PutColorOnMap();
		selectManager.Select(map);
				
		// The four table branches follow one pattern. First every country is painted light gray
		// (0.7 on each channel), so countries missing from the table stay gray, then each table
		// key is recolored. float.Parse uses InvariantCulture because the values use a dot as the
		// decimal point; under a culture such as pt-BR, where the dot groups thousands, "0.12"
		// would not read as 0.12. Example: Brazil gives 0.12 here, and that value is passed to
		// GetColorForValue with min -0.0659 and max 1.2015.
		if(lesson == 0 && part == 1 && step == 0)
		{
			SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
			
			foreach(string s in gastoMilitar.Keys)
			{
				float nextColor = float.Parse(gastoMilitar[s][0], CultureInfo.InvariantCulture);
				float min = float.Parse(gastoMilitar["min"][0], CultureInfo.InvariantCulture);
				float max = float.Parse(gastoMilitar["max"][0], CultureInfo.InvariantCulture);
				SetCountryColor(s, GetColorForValue(nextColor, min, max));
			}
						
			overlays[1].SetActive(true);
		}
		
		// Military personnel table: China's 1.00 sits at the top, and the scale runs from -0.0196
		// to 1.019. Overlay 2 is the one shown for this step.
		if(lesson == 0 && part == 1 && step == 1)
		{
			SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
			
			foreach(string s in contingenteMilitar.Keys)
			{
				float nextColor = float.Parse(contingenteMilitar[s][0], CultureInfo.InvariantCulture);
				float min = float.Parse(contingenteMilitar["min"][0], CultureInfo.InvariantCulture);
				float max = float.Parse(contingenteMilitar["max"][0], CultureInfo.InvariantCulture);
				SetCountryColor(s, GetColorForValue(nextColor, min, max));
			}
						
			overlays[2].SetActive(true);
		}
		
		// Only step 0 of lesson 1 part 0 shows the GDP table, with overlay 3.
		if(lesson == 1 && part == 0 && step == 0)
		{
			SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
			
			foreach(string s in PIB.Keys)
			{
				float nextColor = float.Parse(PIB[s][0], CultureInfo.InvariantCulture);
				float min = float.Parse(PIB["min"][0], CultureInfo.InvariantCulture);
				float max = float.Parse(PIB["max"][0], CultureInfo.InvariantCulture);
				SetCountryColor(s, GetColorForValue(nextColor, min, max));
			}
						
			overlays[3].SetActive(true);
		}
		
		// This branch checks no step, so every step of lesson 1 part 1 shows the per-capita table
		// with overlay 4.
		if(lesson == 1 && part == 1)
		{
			SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
			
			foreach(string s in perCapitaPIB.Keys)
			{
				float nextColor = float.Parse(perCapitaPIB[s][0], CultureInfo.InvariantCulture);
				float min = float.Parse(perCapitaPIB["min"][0], CultureInfo.InvariantCulture);
				float max = float.Parse(perCapitaPIB["max"][0], CultureInfo.InvariantCulture);
				SetCountryColor(s, GetColorForValue(nextColor, min, max));
			}
						
			overlays[4].SetActive(true);
		}
		
		if(lesson == 2 )
		{
			// Parts 2 and 3 of lesson 2 clear the selection and limit the camera distance to the
			// range 0.2 to 1. The delta passed is 0.8 minus the current distance, which is the
			// change needed to reach 0.8; for example, it is -0.7 when the distance is 1.5.
			if( part == 2 || part == 3)
			{
				selectManager.Select(null);
				cameraHover.minDist = 0.2f;
				cameraHover.maxDist = 1f;			
				cameraHover.UpdateDistanceDelta(-cameraHover.distance + 0.8f);
				overlays[0].SetActive(true);
			}
		}
		
		// The gray fill runs before the group colors, so countries in no group stay gray; swapping
		// the order would let the gray overwrite the groups. Each group's color goes on the
		// material of the first Renderer found on the country object or its children.
		if(lesson == 3)
		{
			overlays[5].SetActive(true);
			overlays[6].SetActive(true);
			SetWholeMapToColor(new Color(0.7f, 0.7f, 0.7f));
			
			foreach(CountriesColors cc in internetMap)
			{
				foreach(GameObject g in cc.countries)
				{
					g.GetComponentInChildren<Renderer>().material.color = cc.color;
				}
			}
		}
		
	}
}

/// <summary>
/// Marked Serializable so Unity shows and saves arrays of it in the inspector, such as internetMap
/// here and conflitos in the population manager.
/// </summary>
[System.Serializable]
public class CountriesColors
{
	public GameObject[] countries;
	public Color color;
}
