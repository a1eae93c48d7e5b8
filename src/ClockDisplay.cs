/*
 * Rewrites its label every frame with the 12-hour time and AM/PM, then on a new line the date as
 * day/month/two-digit year.
 */
using UnityEngine;

public class ClockDisplay : MonoBehaviour 
{
	private UILabel label;

	void Start()
	{
		label = gameObject.GetComponent<UILabel>();
	}
	
	void Update()
	{
		// The [ffffff] color tag makes the date line white. The clock is read twice, so the two
		// lines can come from slightly different instants.
		label.text = System.DateTime.Now.ToString("hh:mm tt") + "\n[ffffff]"
				   + System.DateTime.Now.ToString("dd/MM/yy");
	}
}
