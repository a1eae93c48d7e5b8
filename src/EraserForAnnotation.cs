using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Erases the strokes of the open annotation that the eraser's path crosses, by splitting them
/// through AnnotationLineRenderer.SplitAt, which records the pieces in the current undo step.
/// </summary>
public class EraserForAnnotation
{
    private AnnotationManager manager;

    public EraserForAnnotation(AnnotationManager manager)
    {
        this.manager = manager;
    }

    /// <summary>
    /// Splits every active stroke ("line") of the annotation at each point lying within width of
    /// the segment from..to; the pieces SplitAt leaves are checked again until none is crossed.
    /// </summary>
    public void Erase(Vector3 from, Vector3 to, float width)
    {
        GameObject annotation = manager.GetAnnotationGO();
        if (annotation == null)
        {
            return;
        }
        bool splitOne = true;
        while (splitOne)
        {
            splitOne = false;
            foreach (AnnotationLineRenderer line in annotation.GetComponentsInChildren<AnnotationLineRenderer>())
            {
                if (line.gameObject.name != "line" || !line.gameObject.activeSelf)
                {
                    continue;
                }
                List<Vector3> positions = line.GetPositions();
                for (int i = 0; i < positions.Count; i++)
                {
                    if (Vector3.Distance(ProjectQintoSegment(from, to, positions[i]), positions[i]) < width)
                    {
                        line.SplitAt(i, width);
                        splitOne = true;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Projects q onto the line through a and b.
    /// </summary>
    public static Vector3 ProjectQintoAB(Vector3 a, Vector3 b, Vector3 q)
    {
        Vector3 ab = b - a;
        return a + Vector3.Project(q - a, ab);
    }

    private static Vector3 ProjectQintoSegment(Vector3 a, Vector3 b, Vector3 q)
    {
        Vector3 ab = b - a;
        if (ab.sqrMagnitude == 0)
        {
            return a;
        }
        float t = Mathf.Clamp01(Vector3.Dot(q - a, ab) / ab.sqrMagnitude);
        return a + ab * t;
    }
}
