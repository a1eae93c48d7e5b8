/*
 * One undo record: its kind, plus the objects Undo destroys or reactivates.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditStep {
    public enum Type {
        LineAdd,
        TextRemove,
        Erase
    }

    public Type type;
    public GameObject addedLine;
    public GameObject removedObj;
    public List<GameObject> erasedLines;
    public List<GameObject> createdSplits;
}
