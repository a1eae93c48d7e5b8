/*
 * In FixedUpdate, fades the material color from startColor to endColor and back once per period.
 * It stops after numberOfBlinks wraps, or never when that is -1. OnEnable restarts the count.
 */
using UnityEngine;

public class BlinkerScript : MonoBehaviour
{
	public float period;	
	public int numberOfBlinks;
	private int blinks = 0;
	private float lastPhase = 0;
	public Color startColor;
	public Color endColor;
	
	void FixedUpdate()
	{	
		if ((numberOfBlinks != -1) && (blinks >= numberOfBlinks))
			return;
		
		// A blink counts once per cycle, when the phase wraps below the last FixedUpdate's.
		if ((numberOfBlinks != -1) && (Time.time % period < lastPhase)) {
			blinks++;
		}
		lastPhase = Time.time % period;

		// Triangle wave: with period 2, phase 0 gives 0 (startColor), phase 1 gives 1 (endColor),
		// and phase 1.5 gives 0.5.
		float percentage = 1.0f - Mathf.Abs(period/2f - Time.time % period) / period * 2;

		Color newColor = new Color(
			startColor.r + (endColor.r - startColor.r) * percentage,
			startColor.g + (endColor.g - startColor.g) * percentage,
			startColor.b + (endColor.b - startColor.b) * percentage,
			startColor.a + (endColor.a - startColor.a) * percentage
		);

		renderer.material.color = newColor;
	}

	public void reset ()
	{
		blinks = 0;
		lastPhase = 0;
	}	
	
	public void OnEnable ()
	{
		reset ();
	}
}
