/*
 * Logs a message when an object named ChaveHitbox receives OnClick.
 */
using UnityEngine;

public class FisicaEletricaHitboxListener : MonoBehaviour {

	void OnClick () {
		if(gameObject.name == "ChaveHitbox"){
			Debug.Log("Cadabra");
		}
	}
}
