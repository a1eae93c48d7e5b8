/*
 * Data records for one saved annotation: its centre pose, its drawn lines and text labels, a
 * distance factor and its vertex references.
 */
using UnityEngine;
using System.Collections.Generic;

public class SavedAnnotation {

	public Vector3 centerPosition;
	public Quaternion centerRotation;

	public List<SavedLine> lines;
	public List<SavedLabel> labels;

	public float distanceFactor;

	public Vector3[] vertex;
	public Vector3 referenceVertex1;
	public Vector3 referenceVertex2;
}

/// <summary>
/// Each line keeps its own point list, colour and width.
/// </summary>
public class SavedLine
{
	public List<Vector3> positions;
	public Color color;
	public float width;
}

public class SavedLabel
{
	public string text;
	public Color color;
	public Vector3 position;
	public Vector3 localScale;
	public Quaternion rotation;
}
