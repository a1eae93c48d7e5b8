/*
 * Builds a three-level lesson, part and step side menu from the topic data by cloning three prefab
 * objects, then drives the expand and collapse scale tweens, table re-layout and a spring scroll
 * that brings a chosen row into view. Awake caches the TopicManager, the LessonMenu root and the
 * SubPanel, and Start must follow it to build the rows, keep each step's description text in a
 * dictionary and collapse every tween. ShowStep, ShowPart, HidePart and HideStep only switch
 * sprites and tweens; a step's description label gets its text back only when that step is shown.
 * Update runs the delayed re-layouts scheduled by RearrangeTables, re-lays out the tables above
 * any tween in mid-animation, and while springTime lasts keeps springing the panel toward the
 * target set by FocusGameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SideMenuLessonCreatorAndKeeper : MonoBehaviour
{

    /// <summary>
    /// Seconds during which Update keeps calling SpringPanel.Begin after each FocusGameObject call;
    /// springForce is the strength passed on every one of those calls.
    /// </summary>
    float totalSpringTime = 0.5f;
    float springForce = 30;

    TopicManager topicManager;

    GameObject lessonMenu;
    List<TweenScale> tweens;
    List<UITable> tables;

    GameObject lessonPanel;

    /// <summary>
    /// SubPanel local position, taken again on the first Update; GetSpringPosition subtracts the
    /// panel's current local y from it to know how far the panel has been moved since.
    /// </summary>
    Vector3 initialPosition;
    /// <summary>
    /// Description text of every built step. The labels are emptied in Start, and ShowStep copies
    /// the text back only into the step being opened.
    /// </summary>
    IDictionary<StepKey, string> stepTexts;
    /// <summary>
    /// Two-stage countdown: when the first timer runs out, tables are re-laid out and the second
    /// value becomes the next countdown, giving two passes per RearrangeTables call.
    /// </summary>
    float timeTillNextReposition;
    float secondaryRepositionTimer;
    float springTime;
    bool tweenPosInitialized = false;

    GameObject target;
    Vector3 springPosition;

    /// <summary>
    /// Value-type key; the default struct equality compares all three ints, so a key built in
    /// ShowStep finds the entry added in Start for the same numbers.
    /// </summary>
    struct StepKey
    {
        public int lesson;
        public int part;
        public int step;
    }

    void Awake()
    {
        topicManager = GameObject.Find("TopicManager").GetComponent<TopicManager>();

        lessonMenu = GameObject.Find("LessonMenu");

        // Inactive children are searched too; if several objects are named SubPanel the last one
        // found wins, and if none is found lessonPanel stays null.
        foreach (Transform t in lessonMenu.GetComponentsInChildren(typeof(Transform), true))
        {
            if (t.gameObject.name == "SubPanel")
            {
                lessonPanel = t.gameObject;
                initialPosition = t.localPosition;
            }
        }

        tweens = new List<TweenScale>();
        tables = new List<UITable>();
        stepTexts = new Dictionary<StepKey, string>();
    }

    // Use this for initialization
    public void Start()
    {
        Topic topic = topicManager.GetTopic();

        GameObject lessonPrefab = GameObject.Find("LessonPrefab");
        GameObject partPrefab = GameObject.Find("PartPrefab");
        GameObject stepPrefab = GameObject.Find("StepPrefab");

        // Each KeepAspectRatio under the menu is applied once through Init and then removed.
        // DestroyImmediate takes it off before the Instantiate calls below run, which a deferred
        // Destroy would not.
        foreach (KeepAspectRatio k in lessonMenu.GetComponentsInChildren(typeof(KeepAspectRatio), true))
        {
            k.Init();
            DestroyImmediate(k);
        }

        for (int i = 0; i < topic.data.lessons.Count; i++)
        {
            GameObject l = (GameObject)Instantiate(lessonPrefab);
            // Indices are zero-padded to three digits so alphabetical order matches index order up
            // to 999 items, e.g. lesson 7 becomes "lesson007" and sorts before "lesson010".
            l.name = "lesson" + i.ToString().PadLeft(3, '0');
            // Setting transform.parent keeps the world position, so the prefab's local scale and
            // position are copied afterwards to place the clone exactly where the prefab sits
            // under that parent.
            l.transform.parent = lessonPrefab.transform.parent;
            l.transform.localScale = lessonPrefab.transform.localScale;
            l.transform.localPosition = lessonPrefab.transform.localPosition;
            l.GetComponentInChildren<UILabel>().text = topic.data.lessons[i].title;

            // The first UITable found under the lesson clone receives its parts; each part's first
            // UITable receives its steps in the same way.
            GameObject partsObj = l.GetComponentInChildren<UITable>().gameObject;

            for (int j = 0; j < topic.data.lessons[i].parts.Count; j++)
            {
                GameObject p = (GameObject)Instantiate(partPrefab);
                p.name = "part" + j.ToString().PadLeft(3, '0');
                p.transform.parent = partsObj.transform;
                p.transform.localScale = partPrefab.transform.localScale;
                p.transform.localPosition = partPrefab.transform.localPosition;
                p.GetComponentInChildren<UILabel>().text = topic.data.lessons[i].parts[j].title;
                // The indices stored on the adjusters are what ShowStep and ShowPart match against
                // later to find rows by number.
                p.GetComponent<SidePanelPartAdjuster>().lesson = i;
                p.GetComponent<SidePanelPartAdjuster>().part = j;

                GameObject stepsObj = p.GetComponentInChildren<UITable>().gameObject;

                for (int k = 0; k < topic.data.lessons[i].parts[j].steps.Count; k++)
                {
                    GameObject s = (GameObject)Instantiate(stepPrefab);
                    s.name = "step" + k.ToString().PadLeft(3, '0');
                    s.transform.parent = stepsObj.transform;
                    s.transform.localScale = stepPrefab.transform.localScale;
                    s.transform.localPosition = stepPrefab.transform.localPosition;
                    s.GetComponent<SidePanelStepAdjuster>().lesson = i;
                    s.GetComponent<SidePanelStepAdjuster>().part = j;
                    s.GetComponent<SidePanelStepAdjuster>().step = k;

                    // Only active labels are searched here, since includeInactive is not passed.
                    foreach (UILabel text in s.GetComponentsInChildren(typeof(UILabel)))
                    {
                        if (text.gameObject.name == "Description")
                        {
                            string t = topic.data.lessons[i].parts[j].steps[k].text;
                            // The label is emptied and the text kept in stepTexts. Dictionary.Add
                            // throws on a duplicate key, which happens if a step clone holds more
                            // than one active label named Description.
                            text.text = string.Empty;

                            StepKey key = new StepKey();
                            key.lesson = i;
                            key.part = j;
                            key.step = k;
                            stepTexts.Add(key, t);
                        }
                        else if (text.gameObject.name == "StepTitle")
                        {
                            text.text = topic.data.lessons[i].parts[j].steps[k].title;
                        }
                    }
                }
            }
        }

        // Deactivation hides the prefabs at once, while Destroy only removes them at the end of
        // the frame.
        lessonPrefab.SetActive(false);
        partPrefab.SetActive(false);
        stepPrefab.SetActive(false);

        Destroy(lessonPrefab);
        Destroy(partPrefab);
        Destroy(stepPrefab);

        // Only active TweenScales are collected; each is told to send TweenIsOver to this object
        // when it finishes.
        foreach (TweenScale ts in lessonMenu.GetComponentsInChildren(typeof(TweenScale)))
        {
            tweens.Add(ts);
            ts.eventReceiver = gameObject;
            ts.callWhenFinished = "TweenIsOver";
        }

        foreach (UITable t in lessonMenu.GetComponentsInChildren(typeof(UITable), true))
        {
            tables.Add(t);
        }

        // Playing every tween in reverse runs it back to its start, so the menu begins with all
        // rows collapsed.
        foreach (TweenScale ts in tweens)
        {
            ts.Play(false);
        }
    }

    /// <summary>
    /// Re-reads the SubPanel position on the first Update, replacing the value Awake took, so the
    /// spring reference is measured after every Start has run.
    /// </summary>
    private void InitTweenPos()
    {
        tweenPosInitialized = true;
        foreach (Transform t in lessonMenu.GetComponentsInChildren(typeof(Transform), true))
        {
            if (t.gameObject.name == "SubPanel")
            {
                initialPosition = t.localPosition;
            }
        }
    }

    void Update()
    {
        if (!tweenPosInitialized)
        {
            InitTweenPos();
        }

        // Example: RearrangeTables sets 0.02 and 0.1. About 0.02 s later the tables are re-laid
        // out and the countdown becomes 0.1; 0.1 s after that they are re-laid out again and the
        // countdown becomes 0, which stops it.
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

        // The spring target is recomputed on each frame of the countdown, because both the panel
        // and the target move while the spring runs.
        if (springTime > 0)
        {
            springTime -= Time.deltaTime;

            SpringPanel.Begin(lessonPanel, GetSpringPosition(), springForce);
        }

        // A tweenFactor strictly between 0 and 1 means the tween is in mid-animation, so the
        // tables above it are re-laid out on every such frame and the rows below follow the
        // changing size.
        foreach (TweenScale ts in tweens)
        {
            if (ts.enabled && ts.tweenFactor != 0 && ts.tweenFactor != 1)
            {
                RepositionTablesFor(ts.gameObject);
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

    /// <summary>
    /// Walks from the tweened object up to the scene root and flags every UITable on the way, so
    /// the step, part and lesson tables nested above it all re-lay out.
    /// </summary>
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

    public void RearrangeTables()
    {
        timeTillNextReposition = 0.02f;
        secondaryRepositionTimer = 0.1f;
    }

    /// <summary>
    /// The TweenScale used for a row is the first one found beneath it, inactive ones included. All
    /// other steps lose their text and collapse in 0.3 s, only the matching part expands while the
    /// other parts collapse, and then the matching step opens with its stored text, is focused and
    /// is reported to the TopicManager.
    /// </summary>
    public void ShowStep(int lesson, int part, int step)
    {
        SidePanelStepAdjuster stepToShow = null;
        foreach (SidePanelStepAdjuster s in lessonMenu.GetComponentsInChildren<SidePanelStepAdjuster>(true))
        {
            TweenScale ts = s.gameObject.GetComponentsInChildren<TweenScale>(true)[0];
            if (s.lesson == lesson && s.part == part && s.step == step)
            {
                stepToShow = s;
            }
            else
            {
                ts.GetComponentInChildren<UILabel>().text = string.Empty;
                ts.duration = 0.3f;

                // Tweens already at factor 0 are not replayed, so collapsed rows are left as they
                // are.
                if (ts.tweenFactor != 0)
                {
                    ts.Play(false);
                }
            }
        }

        foreach (SidePanelPartAdjuster s in lessonMenu.GetComponentsInChildren<SidePanelPartAdjuster>(true))
        {
            TweenScale ts = s.gameObject.GetComponentsInChildren<TweenScale>(true)[0];
            if (s.lesson == lesson && s.part == part)
            {
                ts.gameObject.transform.parent.gameObject.GetComponentInChildren<UISprite>().spriteName = "SideMenuExpandedItem";
                ts.duration = 0.3f;
                ts.Play(true);
            }
            else
            {
                ts.gameObject.transform.parent.gameObject.GetComponentInChildren<UISprite>().spriteName = "SideMenuHiddenItem";
                ts.duration = 0.3f;

                if (ts.tweenFactor != 0)
                {
                    ts.Play(false);
                }
            }
        }

        // With no matching step only an error is logged; the sprite and tween changes made above
        // stay in place and the TopicManager is not told.
        if (stepToShow == null)
        {
            Debug.LogError("No step found to open in SideMenuLesson->ShowStep");
        }
        else
        {
            StepKey key = new StepKey();
            key.lesson = stepToShow.lesson;
            key.part = stepToShow.part;
            key.step = stepToShow.step;

            TweenScale ts = stepToShow.gameObject.GetComponentsInChildren<TweenScale>(true)[0];
            // The key comes from an adjuster given its indices in Start, so the indexer finds the
            // text stored for that step.
            ts.GetComponentInChildren<UILabel>().text = stepTexts[key];
            ts.duration = 0.8f;
            ts.Play(true);

            // The first step of a part focuses the object two levels above it, the parent of the
            // steps table it was placed in, rather than the step itself.
            if (stepToShow.step != 0)
            {
                FocusGameObject(stepToShow.gameObject);
            }
            else
            {
                FocusGameObject(stepToShow.gameObject.transform.parent.parent.gameObject);
            }

            topicManager.SelectStep(stepToShow.lesson, stepToShow.part, stepToShow.step);
        }
    }

    /// <summary>
    /// Unlike ShowStep, step descriptions are collapsed here without clearing their text; the
    /// matching part opens over 0.8 s and is focused, and the others close over 0.4 s.
    /// </summary>
    public void ShowPart(int lesson, int part)
    {
        foreach (SidePanelStepAdjuster step in lessonMenu.GetComponentsInChildren<SidePanelStepAdjuster>(true))
        {
            TweenScale st = step.gameObject.GetComponentsInChildren<TweenScale>(true)[0];
            st.duration = 0.3f;

            if (st.tweenFactor != 0)
            {
                st.Play(false);
            }
        }

        foreach (SidePanelPartAdjuster s in lessonMenu.GetComponentsInChildren<SidePanelPartAdjuster>(true))
        {
            TweenScale ts = s.gameObject.GetComponentsInChildren<TweenScale>(true)[0];
            if (s.lesson == lesson && s.part == part)
            {
                ts.gameObject.transform.parent.gameObject.GetComponentInChildren<UISprite>().spriteName = "SideMenuExpandedItem";
                ts.duration = 0.8f;
                ts.Play(true);

                FocusGameObject(s.gameObject);
            }
            else
            {
                ts.gameObject.transform.parent.gameObject.GetComponentInChildren<UISprite>().spriteName = "SideMenuHiddenItem";
                ts.duration = 0.4f;

                if (ts.tweenFactor != 0)
                {
                    ts.Play(false);
                }
            }
        }
    }

    public void HidePart()
    {
        foreach (SidePanelPartAdjuster s in lessonMenu.GetComponentsInChildren<SidePanelPartAdjuster>(true))
        {
            TweenScale ts = s.gameObject.GetComponentsInChildren<TweenScale>(true)[0];
            ts.gameObject.transform.parent.gameObject.GetComponentInChildren<UISprite>().spriteName = "SideMenuHiddenItem";
            ts.duration = 0.4f;

            if (ts.tweenFactor != 0)
            {
                ts.Play(false);
            }
        }
    }

    public void HideStep()
    {
        foreach (SidePanelStepAdjuster step in lessonMenu.GetComponentsInChildren<SidePanelStepAdjuster>(true))
        {
            TweenScale st = step.gameObject.GetComponentsInChildren<TweenScale>(true)[0];
            st.duration = 0.4f;

            if (st.tweenFactor != 0)
            {
                st.Play(false);
            }
        }
    }

    /// <summary>
    /// Calling this again while a spring is running replaces the target and restarts the full
    /// countdown.
    /// </summary>
    public void FocusGameObject(GameObject target)
    {
        this.target = target;
        springTime = totalSpringTime;
    }

    /// <summary>
    /// Example: with the panel at initial y 0 now moved to y 100, the target at y -300 in panel
    /// space, a clip height w of 400 and a screen height of 752 (factor 1), adjustment = 0 - 100 +
    /// 300 + 100 = 300, so the panel springs to y 400.
    /// </summary>
    private Vector3 GetSpringPosition()
    {
        Vector3 relativeTargetPosition = lessonPanel.transform.InverseTransformPoint(target.transform.position);

        float widthOfCanvasPixel = 752f / Screen.height; // Reference 752. If we change canvas reference, we'll have to change this.

        // Spring the panel to where the table is within the view with some padding
        float adjustment = initialPosition.y - lessonPanel.transform.localPosition.y - relativeTargetPosition.y + lessonPanel.GetComponent<UIPanel>().clipRange.w * 0.25f * widthOfCanvasPixel;
        Vector3 springTarget = lessonPanel.transform.localPosition + new Vector3(0, adjustment, 0);

        return springTarget;
    }
}
