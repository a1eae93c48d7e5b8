using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Settles the order of the objects menu: the order of the scene's hierarchy under "SceneObjects",
/// so each parent comes before its children and siblings stand as they do under their parent.
/// </summary>
public class HierarchyOrderer
{
    public static List<SelectableObject> OrderHierarchyMenuItems(List<SelectableObject> items)
    {
        List<Transform> sceneOrder = new List<Transform>(GameObject.Find("SceneObjects").GetComponentsInChildren<Transform>(true));
        List<SelectableObject> ordered = new List<SelectableObject>(items);
        ordered.Sort((a, b) => sceneOrder.IndexOf(a.transform).CompareTo(sceneOrder.IndexOf(b.transform)));
        return ordered;
    }
}
