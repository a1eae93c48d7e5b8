/*
 * Drives a subclass's effect from an animation controller's progress, using frame windows called
 * marks. Start reads the controller's frame count and applies a mark that begins at frame 0. Each
 * FixedUpdate converts progress to a frame and lets the active mark call Calculate until the mark
 * ends; an untargeted mark also calls Idle at that point. It then rescans the marks to pick the
 * active one. Untargeted marks follow the whole controller timeline, while marks that name an
 * animation follow that clip's looping time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public abstract class Tween : MonoBehaviour
{   
    public AnimatorControl animatorControl;

    public abstract void Calculate();
    public abstract void Idle();
    
    protected IList _marks = new List<TweenMark>();
    protected IList _currentMarks = new List<TweenMark>();
    protected TweenMark currentMark = null;

    protected void Start()
    {

        // Only the object name is logged; with no controller the tween stays idle.
        if (animatorControl == null)
        {
            print(this.gameObject.name);
            return;
        }

        // Every percent-to-frame conversion below multiplies or divides by this value, so it must
        // be read before any mark is evaluated.
        totalFrames = animatorControl.GetTotalAnimationFrames();

        foreach (TweenMark tm in _marks)
        {
            if (tm.targetAnimation.Equals(string.Empty))
            {
                if (tm.startTime == 0)
                {
                    currentMark = tm;
                    Calculate();
                    currentMark = null;
                    // Only the first mark that starts at frame 0 is applied, and currentMark is
                    // cleared afterwards so FixedUpdate chooses the active mark itself.
                    break;
                }
            }
            else
            {
                if (animatorControl.currentAnimation() != null)
                    if (animatorControl.currentAnimation().name.Equals(tm.targetAnimation))
                        if (tm.startTime == 0)
                        {
                            currentMark = tm;
                            Calculate();
                            currentMark = null;
                            break;
                        }
            }
        }
    }

    private float GetCurrentAnimationPercent()
    {
        if (currentMark == null || currentMark.targetAnimation.Equals(string.Empty))
        {
            return animatorControl.GetCurrentAnimationTime() / animatorControl.GetTotalAnimationTime();
        }
        else
        {
            if (animatorControl.currentAnimation() == null)
                return 0;

            // The modulo keeps looping clips in range: a time of 5.5 on a 2 s clip gives 1.5 / 2 =
            // 0.75.
            return (animatorControl.currentAnimation().time % animatorControl.currentAnimation().length) / animatorControl.currentAnimation().length;
        }
    }

    private float FrameToPercent(float frame)
    {
        if (currentMark == null || currentMark.targetAnimation.Equals(string.Empty))
        {
            return frame / totalFrames;
        }
        else
        {
            if (animatorControl.currentAnimation() == null)
                return 0;
            return frame / totalFrames;
        }
    }

    private float GetCurrentAnimationPercentRelative()
    {
        if (animatorControl.currentAnimation() == null)
            return 0;
        float percent = animatorControl.currentAnimation().time / animatorControl.currentAnimation().length;
        // Subtracting the whole loops gives a range from 0 to 1, e.g. 1.7 becomes 0.7.
        return percent - Mathf.FloorToInt(percent);
    }

    private float FrameToPercentRelative(float frame)
    {
        if (animatorControl.currentAnimation() == null)
            return 0;
        return frame / totalFrames;
    }

    private float lastAnimationPercent;
    private float epsilon;

    private void setEpsilon()
    {
        // epsilon is the change in progress since the previous call; FixedUpdate uses it to widen
        // the window for targeted marks.
        epsilon = GetCurrentAnimationPercent() - lastAnimationPercent;
        lastAnimationPercent = GetCurrentAnimationPercent();
    }

    protected float totalFrames;
    private float currentAnimationPercent;
    private float currentFrameToPercent;
    float animFrame;

    void FixedUpdate()
    {

        if (animatorControl == null)
            return;

        currentAnimationPercent = GetCurrentAnimationPercent();
        animFrame = currentAnimationPercent * totalFrames;

        if (currentMark != null)
        {
            if (currentMark.targetAnimation.Equals(string.Empty))
            {
                // Mark times are in frames, so with 120 total frames and progress 0.5 the frame is
                // 60, and a mark ending at 50 is over.
                if (currentMark.endTime < animFrame)
                {
                    Idle();
                    currentMark = null;
                }
                else
                {
                    Calculate();
                }
            }
            else
            {
                // Targeted marks compare within-loop percents instead, and keep calculating while
                // the clip's loop position has not passed the end frame.
                if (!(FrameToPercentRelative(currentMark.endTime) < GetCurrentAnimationPercentRelative()))
                {
                    Calculate();
                }
            }
        }


        // The scan runs on every tick after the active mark is handled; the first matching mark
        // wins, and if none matches, currentMark keeps its previous value.
        foreach (TweenMark tm in _marks)
        {
            if (tm.targetAnimation.Equals(string.Empty))
            {
                // Both bounds are strict, so a frame exactly at startTime or endTime does not
                // select the mark.
                if (animFrame > tm.startTime && animFrame < tm.endTime)
                {
                    currentMark = tm;
                    break;
                }
            }
            else
            {
                if (GetCurrentAnimationPercentRelative() + epsilon > FrameToPercentRelative(tm.startTime) && GetCurrentAnimationPercentRelative() - epsilon < FrameToPercentRelative(tm.endTime))
                    if (animatorControl.currentAnimation().name.Equals(tm.targetAnimation))
                    {
                        {
                            currentMark = tm;
                            break;
                        }
                    }
            }
        }
    }

    public float GetDeviation()
    {
        if(currentMark == null)
        {
            return 0;
        }
        // Gives the fraction of the active mark covered so far: with 100 frames, a mark from 20 to
        // 60 and progress 0.4, this is (0.4 - 0.2) / (0.6 - 0.2) = 0.5.
        return Mathf.Clamp(currentAnimationPercent - FrameToPercent(currentMark.startTime), 0, 1) /
               (FrameToPercent(currentMark.endTime) - FrameToPercent(currentMark.startTime));
    }

    public float GetTotalNumberOfFrames()
    {
        return totalFrames;
    }
}


[System.Serializable]
public class TweenMark
{
    /// <summary>
    /// Start and end are in frames and are compared with progress times totalFrames; an empty
    /// targetAnimation ties the mark to the whole controller timeline.
    /// </summary>
    public float startTime = 0;
    public float endTime = 0;
    public string targetAnimation = string.Empty;
}
