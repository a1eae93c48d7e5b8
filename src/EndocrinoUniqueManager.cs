/*
 * Lesson manager whose hooks are all empty except StepWasSelected, which only logs the lesson,
 * part and step numbers. The base Start still looks up the shared managers before the empty
 * Initialize runs.
 */
using UnityEngine;

public class EndocrinoUniqueManager : UniqueLessonManager
{
    protected override void Initialize()
    {
        
    }

    public override void ObjectWasSelected(SelectableObject obj)
    {
        
    }

    public override void StepWasSelected(int lesson, int part, int step)
    {
        Debug.Log("Lesson: " + lesson + "; Part: " + part + "; Step: " + step);
    }

    public override void ExecuteUniqueAction(string name)
    {
        
    }

    public override void CrossSectionHasChanged(SelectableObject obj, bool showing)
    {
        
    }
}
