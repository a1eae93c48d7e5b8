/*
 * Clicks on the object named Background ask the SelectManager to select the SelectableObject
 * assigned through SetSelectableObject; other objects carrying this script ignore clicks.
 */
using UnityEngine;

public class HierarchyMenuButton : MonoBehaviour {

    private SelectManager manager;
    private SelectableObject selectable;

    private void Start() {
        manager = (SelectManager)GameObject.Find("SelectManager").GetComponent("SelectManager");
    }

    public void SetSelectableObject(SelectableObject selectable) {
        this.selectable = selectable;
    }

    private void OnClick() {
        if(name == "Background")
            manager.Select(selectable);
    }

}
