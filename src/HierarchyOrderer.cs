using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Settles the order of the objects menu: each parent comes before its children and each
/// object's children stand right under it. Siblings are ordered by hierarchyOrder, lowest first;
/// siblings with equal values keep the order of the scene's hierarchy under "SceneObjects".
/// </summary>
public class HierarchyOrderer
{
    public static List<SelectableObject> OrderHierarchyMenuItems(List<SelectableObject> items)
    {
        List<Transform> sceneOrder = new List<Transform>(GameObject.Find("SceneObjects").GetComponentsInChildren<Transform>(true));
        List<SelectableObject> ordered = new List<SelectableObject>();
        AddChildren(null, items, sceneOrder, ordered);
        return ordered;
    }

    // Adds the items whose nearest listed ancestor is parent (null for the top level), each one
    // followed by its own children.
    private static void AddChildren(SelectableObject parent, List<SelectableObject> items, List<Transform> sceneOrder, List<SelectableObject> ordered)
    {
        List<SelectableObject> children = items.FindAll(delegate(SelectableObject so) { return ListedParent(so, items) == parent; });
        children.Sort(delegate(SelectableObject a, SelectableObject b)
        {
            if (a.hierarchyOrder != b.hierarchyOrder)
            {
                return a.hierarchyOrder.CompareTo(b.hierarchyOrder);
            }
            return sceneOrder.IndexOf(a.transform).CompareTo(sceneOrder.IndexOf(b.transform));
        });

        foreach (SelectableObject child in children)
        {
            ordered.Add(child);
            AddChildren(child, items, sceneOrder, ordered);
        }
    }

    private static SelectableObject ListedParent(SelectableObject so, List<SelectableObject> items)
    {
        for (Transform t = so.transform.parent; t != null; t = t.parent)
        {
            SelectableObject p = t.GetComponent<SelectableObject>();
            if (p != null && items.Contains(p))
            {
                return p;
            }
        }
        return null;
    }
}
