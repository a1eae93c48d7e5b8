/*
 * Reports whether a screen point lies over a GUI element by raycasting through the object named
 * Camera and checking every hit for the "2D GUI" layer or an object named TrashLabel; without that
 * camera it returns false.
 */
using UnityEngine;

public class CheckIfOverGUI
{
	public static bool IsOverGUI(Vector3 position)
	{
		
		Camera cam = null;
		if(GameObject.Find("Camera") != null) {
			cam = GameObject.Find("Camera").GetComponent<Camera>();
		}

		if (cam != null)
		{
			Ray ray = cam.ScreenPointToRay(position);
			
			RaycastHit[] hits = Physics.RaycastAll(ray);
			
			if (hits.Length > 0)
			{
				foreach (RaycastHit hit in hits)
				{
					if (hit.collider.gameObject.layer == LayerMask.NameToLayer("2D GUI") || hit.collider.gameObject.name == "TrashLabel")
					{
						return true;
					}
				}
			}
		}
		return false;
	}
}
