/*
 * Builds a flat side menu of the scene objects that carry SelectableObject with
 * shouldAppearAtHierarchyMenu, with each row indented and styled by its depth among selectable
 * ancestors, then keeps the row tables laid out while tweens run. Start gathers the items in three
 * passes over SceneObjects, has HierarchyOrderer set the final order, clones ObjectPrefab once per
 * item, collapses the description tweens and disables the row buttons' UIButtonTween. When a
 * description tween finishes fully open, TweenOfObjectIsOver passes that row's name to the
 * SelectManager. Update runs the same delayed two-pass re-layout and per-frame re-layout during
 * tweens as the lesson menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class SideMenuObjectsCreatorAndKeeper : MonoBehaviour {

    SelectManager selectManager;

    GameObject objectsMenu;
    List<TweenScale> tweens;
    List<UITable> tables;

    TweenScale activeStepDescription;

    float timeTillNextReposition;
    float secondaryRepositionTimer;

    void Awake()
    {
        selectManager = GameObject.Find("SelectManager").GetComponent<SelectManager>();

        objectsMenu = GameObject.Find("ObjectsMenu");

        tweens = new List<TweenScale>();
        tables = new List<UITable>();
    }

    public void Start () {
        GameObject stepPrefab = GameObject.Find("ObjectPrefab");

        foreach (KeepAspectRatio k in objectsMenu.GetComponentsInChildren(typeof(KeepAspectRatio), true))
        {
            k.Init();
            DestroyImmediate(k);
        }

        List<SelectableObject> hierarchyMenuItems = new List<SelectableObject>();

        // Pass 0 adds top-level items, pass 1 puts each depth-1 item right after its selectable
        // parent, and pass 2 does the same for deeper items, so parents are already listed when
        // their children are inserted. Inserting at parent + 1 reverses siblings: root A with
        // children B then C gives [A, B] and then [A, C, B]. An item whose parent is not listed is
        // appended at the end.
        for (int i = 0; i < 3; i++)
        {
            foreach (Transform s in GameObject.Find("SceneObjects").GetComponentsInChildren(typeof(Transform), true))
            {
                if (s.gameObject.GetComponent("SelectableObject") != null && s.gameObject.GetComponent<SelectableObject>().shouldAppearAtHierarchyMenu)
                {
                    SelectableObject so = (SelectableObject) s.gameObject.GetComponent("SelectableObject");
                    
                    if (i == 0 && CheckHierarchyLevel(so) == 0)
                    {
                        hierarchyMenuItems.Add(so);
                    }
                    
                    if (i == 1 && CheckHierarchyLevel(so) == 1)
                    {
                        int index = hierarchyMenuItems.Count;
                        SelectableObject parent = GetFirstParent(so);

                        foreach (SelectableObject p in hierarchyMenuItems)
                        {
                            if (p.Equals(parent))
                            {
                                index = hierarchyMenuItems.IndexOf(p) + 1;
                                break;
                            }
                        }

                        hierarchyMenuItems.Insert(index, so);

                    }

                    if (i == 2 && CheckHierarchyLevel(so) > 1)
                    {
						int index = hierarchyMenuItems.Count;
						SelectableObject parent = GetFirstParent(so);

						foreach (SelectableObject p in hierarchyMenuItems)
						{
							if (p.Equals(parent))
							{
								index = hierarchyMenuItems.IndexOf(p) + 1;
								break;
							}
						}
						
						hierarchyMenuItems.Insert(index, so);
                    }
                }
            }
        }

        // The order of the rows built below is the order of the list returned here.
        hierarchyMenuItems = HierarchyOrderer.OrderHierarchyMenuItems(hierarchyMenuItems);

        for (int i = 0; i < hierarchyMenuItems.Count; i++)
        {
            GameObject s = (GameObject)Instantiate(stepPrefab);
            // The four-digit list position in front of the object's name keeps the row names
            // sorted in list order, e.g. item 12 gets the prefix "0012".
            s.name = i.ToString().PadLeft(4, '0') + hierarchyMenuItems[i].gameObject.name;
            s.transform.parent = stepPrefab.transform.parent;
            s.transform.localScale = stepPrefab.transform.localScale;
            s.transform.localPosition = stepPrefab.transform.localPosition;

            foreach (UILabel text in s.GetComponentsInChildren(typeof(UILabel)))
            {
                if (text.gameObject.name == "Description")
                {
                    text.text = string.Empty;
                }
                else if (text.gameObject.name == "StepTitle")
                {
                    // Three spaces per hierarchy level, so a level-2 item is indented by six
                    // spaces.
                    string indent = string.Empty;
                    for (int j = 0; j < CheckHierarchyLevel(hierarchyMenuItems[i]); j++)
                    {
                        indent += "   ";
                    }

                    text.text = indent + hierarchyMenuItems[i].GetDisplayName();
                }
            }

			// Levels 0 to 2 get the expanded sprite when the item has an active SelectableObject
			// beneath it (Length counts the item's own one too, hence > 1) and the hidden sprite
			// otherwise; deeper levels always get the plain StepBackground sprite.
			foreach (UISprite sprite in s.GetComponentsInChildren(typeof(UISprite)))
			{
				if (CheckHierarchyLevel(hierarchyMenuItems[i]) == 0 && sprite.gameObject.name == "StepBackground")
				{
					if (hierarchyMenuItems[i].GetComponentsInChildren<SelectableObject>().Length > 1)
					{
						sprite.spriteName = "SideMenuExpandedItem";
					}
					else
					{
						sprite.spriteName = "SideMenuHiddenItem";
					}
				}
				else if (CheckHierarchyLevel(hierarchyMenuItems[i]) == 1 && sprite.gameObject.name == "StepBackground")
				{
					if (hierarchyMenuItems[i].GetComponentsInChildren<SelectableObject>().Length > 1)
					{
						sprite.spriteName = "SideMenuExpandedItemSecondary";
					}
					else
					{
						sprite.spriteName = "SideMenuHiddenItemSecondary";
					}
				}
				else if (CheckHierarchyLevel(hierarchyMenuItems[i]) == 2 && sprite.gameObject.name == "StepBackground")
				{
					if (hierarchyMenuItems[i].GetComponentsInChildren<SelectableObject>().Length > 1)
					{
						sprite.spriteName = "SideMenuExpandedItemTerceary";
					}
					else
					{
						sprite.spriteName = "SideMenuHiddenItemTerceary";
					}
				}
				else if (CheckHierarchyLevel(hierarchyMenuItems[i]) > 2 && sprite.gameObject.name == "StepBackground")
				{
					sprite.spriteName = "StepBackground";
				}
			}
        }

        stepPrefab.SetActive(false);

        Destroy(stepPrefab);


        // Only active tweens are collected; each sends TweenOfObjectIsOver to this object when it
        // finishes.
        foreach (TweenScale ts in objectsMenu.GetComponentsInChildren(typeof(TweenScale)))
        {
            tweens.Add(ts);
            ts.eventReceiver = gameObject;
            ts.callWhenFinished = "TweenOfObjectIsOver";
        }

        foreach (UITable t in objectsMenu.GetComponentsInChildren(typeof(UITable), true))
        {
            tables.Add(t);
        }

        // Only the description tweens are run back to their start here; the other tweens keep
        // their current state.
        foreach (TweenScale ts in tweens)
        {   
            if (ts.gameObject.name == "DescriptionTween")
            {
                ts.Play(false);
            }
        }

        // Inactive rows included, every StepBackground's UIButtonTween is turned off, so pressing
        // a row does not start a tween through that component.
        foreach (Transform t in objectsMenu.GetComponentsInChildren(typeof(Transform), true))
        {
            if (t.gameObject.name == "StepBackground")
            {
                t.gameObject.GetComponent<UIButtonTween>().enabled = false;
            }
        }
	}

    void Update()
    {
        if (timeTillNextReposition > 0)
        {
            timeTillNextReposition -= Time.deltaTime;
            if (timeTillNextReposition <= 0)
            {
                RepositionTables();

                timeTillNextReposition = secondaryRepositionTimer;
                secondaryRepositionTimer = 0;
            }
        }

        foreach (TweenScale ts in tweens)
        {
            if (ts.enabled && ts.tweenFactor != 0 && ts.tweenFactor != 1) {
                RepositionTablesFor(ts.gameObject);
            }
        }
    }

    /// <summary>
    /// The finished tween's tables are re-laid out first. A description tween that ended fully open
    /// (factor 1) reports the name of its parent row, which includes the four-digit prefix, to the
    /// SelectManager.
    /// </summary>
    public void TweenOfObjectIsOver(UnityEngine.Component comp)
    {
        RepositionTablesFor(comp.gameObject);

        if (comp.gameObject.name == "DescriptionTween" && ((TweenScale)comp).tweenFactor == 1)
        {
            selectManager.MenuItemSelected(comp.gameObject.transform.parent.gameObject.name);
        }
    }

    void RepositionTablesFor(GameObject tweened)
    {
        for (Transform t = tweened.transform; t != null; t = t.parent)
        {
            if (t.gameObject.GetComponent<UITable>() != null)
            {
                t.gameObject.GetComponent<UITable>().repositionNow = true;
            }
        }
    }

    void RepositionTables()
    {
        foreach (TweenScale ts in tweens)
        {
            if (ts.gameObject.name == "DescriptionTween")
            {
                RepositionTablesFor(ts.gameObject);
            }
        }
    }

    public void RearrangeTables()
    {
        timeTillNextReposition = 0.02f;
        secondaryRepositionTimer = 0.1f;
    }

    /// <summary>
    /// Counts only ancestors that carry a SelectableObject, so for A (selectable) / Group / B
    /// (selectable), B is at level 1 even though it is two transforms deep.
    /// </summary>
    private int CheckHierarchyLevel(SelectableObject selectable)
    {
        int level = 0;

        for (Transform t = selectable.gameObject.transform.parent; t != null; t = t.parent)
        {
            if (t.gameObject.GetComponent("SelectableObject") != null)
            {
                level++;
            }
        }

        return level;
    }

    /// <summary>
    /// Returns the nearest selectable ancestor, or null for a top-level item; items at level 1 or
    /// deeper always have one.
    /// </summary>
    private SelectableObject GetFirstParent(SelectableObject selectable)
    {
        for (Transform t = selectable.gameObject.transform.parent; t != null; t = t.parent)
        {
            if (t.gameObject.GetComponent("SelectableObject") != null)
            {
                return (SelectableObject)t.gameObject.GetComponent("SelectableObject");
            }
        }

        return null;
    }
}
