/*
 * Shows one of ten snooker setups by index. The chosen setup and its 3D label in the selected
 * language are enabled, its label in the other language is hidden, and every other setup is
 * disabled. Labels belonging to the other setups are left as they were.
 */
using UnityEngine;
using System.Collections.Generic;

public class SnookerBehaviour : MonoBehaviour {
	public List<GameObject> setups;
	public List<GameObject> labels3D_pt;
	public List<GameObject> labels3D_en;
	public enum language {
		pt,
		en
	}
	public GameObject center;	
	public void SelectSituation(int situation, language lang) {
		
		// The loop runs a fixed ten entries, so each list needs at least ten items; a situation
		// outside 0–9 turns every setup off.
		for(int i = 0; i < 10; i++) {
			if(i == situation) {
				setups[i].SetActive(true);
				if(lang == language.pt) {
					labels3D_pt[i].SetActive(true);
					labels3D_en[i].SetActive(false);
				} else if(lang == language.en) {
					labels3D_en[i].SetActive(true);
					labels3D_pt[i].SetActive(false);
				}
			} else {
				setups[i].SetActive(false);
			}
		}
		
	}
}
