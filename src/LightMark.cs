/*
 * Start and end intensities that LightIntensityControl blends between.
 */
using UnityEngine;

[System.Serializable]
public class LightMark : TweenMark {
	public float startIntensity;
	public float endIntensity;
}
