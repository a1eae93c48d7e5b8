/*
 * Start and end colors plus extra material color property names.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ColorMark : TweenMark {
	public Color startColor;
	public Color endColor;

	public List<string> properties;
}
