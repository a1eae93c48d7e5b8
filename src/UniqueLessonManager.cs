/*
 * Base for per-scene lesson behaviour. Unity's Start finds the shared managers by scene object
 * name and the main camera's CameraHover, then calls Initialize so subclasses can use those
 * references. The other virtual hooks default to no-ops and ShouldLockCameraInput to false, so a
 * subclass overrides only what its scene needs.
 */
using UnityEngine;

public abstract class UniqueLessonManager : MonoBehaviour
{
    // References to objects
    protected SelectManager selectManager;
    protected ModeManager modeManager;
    protected TopicManager topicManager;
    protected AnimationManager animationManager;
    protected CameraHover cameraHover;

    void Start()
    {
        this.selectManager = GameObject.Find("SelectManager").GetComponent<SelectManager>();
        this.modeManager = GameObject.Find("ModeManager").GetComponent<ModeManager>();
        this.topicManager = GameObject.Find("TopicManager").GetComponent<TopicManager>();
        this.animationManager = GameObject.Find("AnimationManager").GetComponent<AnimationManager>();
        this.cameraHover = Camera.mainCamera.GetComponent<CameraHover>();
        // Initialize runs only after every reference is set. If a named manager object is missing,
        // GameObject.Find returns null and the GetComponent call throws before Initialize runs.
        Initialize();
    }

    protected virtual void Initialize()
    {

    }

    public virtual void ObjectWasSelected(SelectableObject obj)
    {

    }

    public virtual void StepWasSelected(int lesson, int part, int step)
    {

    }

    public virtual void ExecuteUniqueAction(string name)
    {

    }

    public virtual void CrossSectionHasChanged(SelectableObject obj, bool showing)
    {

    }

    /// <summary>
    /// Camera input stays unlocked unless a subclass overrides this.
    /// </summary>
    public virtual bool ShouldLockCameraInput()
    {
        return false;
    }

}
