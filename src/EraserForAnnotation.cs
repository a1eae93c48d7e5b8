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
    /// Splits every active stroke ("line") of the annotation where one of its segments comes within
    /// width of the segment from..to, at that segment's end nearer the eraser; the pieces SplitAt
    /// leaves are checked again until none is crossed.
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
                    int next = Mathf.Min(i + 1, positions.Count - 1);
                    if (SegmentsDistance(positions[i], positions[next], from, to) < width)
                    {
                        float toI = Vector3.Distance(ProjectQintoSegment(from, to, positions[i]), positions[i]);
                        float toNext = Vector3.Distance(ProjectQintoSegment(from, to, positions[next]), positions[next]);
                        line.SplitAt(toI <= toNext ? i : next, width);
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

    /// <summary>
    /// The shortest distance between the segments a..b and c..d.
    /// </summary>
    private static float SegmentsDistance(Vector3 a, Vector3 b, Vector3 c, Vector3 d)
    {
        Vector3 u = b - a;
        Vector3 v = d - c;
        Vector3 w = a - c;
        float uu = Vector3.Dot(u, u), uv = Vector3.Dot(u, v), vv = Vector3.Dot(v, v);
        float uw = Vector3.Dot(u, w), vw = Vector3.Dot(v, w);
        float denominator = uu * vv - uv * uv;
        // Closest points of the two lines, clamped to the segments; parallel or degenerate
        // segments start from a's end.
        float s = denominator > 1e-12f ? Mathf.Clamp01((uv * vw - vv * uw) / denominator) : 0f;
        float t = vv > 1e-12f ? Mathf.Clamp01((uv * s + vw) / vv) : 0f;
        s = uu > 1e-12f ? Mathf.Clamp01((uv * t - uw) / uu) : 0f;
        return Vector3.Distance(a + u * s, c + v * t);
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
