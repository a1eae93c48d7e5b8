/*
 * Plays the legacy Animation component as an ordered, cyclic list of parts. A state whose name
 * lacks "UnityAux" is a part, and "UnityAux" states whose names start with a part's name are
 * blended in alongside that part. Stepping and seeking by a 0 to 1 fraction all end in
 * PlayAnimationPart, and pausing freezes the states by zeroing their speed rather than stopping
 * them. An end-of-clip event calls DoneAnimatingPart, which raises the paused flag and, when
 * playingWhole is set, starts the next part. When dependent is set, it is seeked to this control's
 * fraction every frame while this one plays, and Pause and Stop are passed on to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimatorControl : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Starts true, so nothing runs until Play. A non-looping part ending also sets it. IsPlaying
    /// reports only this flag.
    /// </summary>
    bool paused = true;
    /// <summary>
    /// Part names in the Animation component's enumeration order; stepping wraps at both ends.
    /// </summary>
    List<string> animationClips;
    /// <summary>
    /// Empty until a part is chosen. Then the next step picks the first part, or the last part when
    /// rewinding.
    /// </summary>
    string animationPlaying = string.Empty;
    /// <summary>
    /// When true, the end event starts the next part; PlayAnimationPart clears it.
    /// </summary>
    bool playingWhole = false;
    bool initialized = false;

    public bool keepAnimationGoing;
    public float defaultAnimationSpeed = 1;
    private float animationSpeed = 1;
    /// <summary>
    /// Seconds left before a deferred Pause; zero or below means none is pending.
    /// </summary>
    private float delayedPauseTime = -1;
    List<AnimationClip> clipsWithEndEvent = new List<AnimationClip>();

    public AnimatorControl dependent;
    #endregion

    #region Nonbehavioral Methods
    void Awake()
    {
        if (!initialized) Initialize();
    }

    void Update()
    {
        // Seeks the dependent through PlayAnimationAtNormalizedTime, which also unpauses it if it
        // was paused.
        if (dependent != null && !paused && animation.isPlaying)
        {
            dependent.PlayAnimationAtNormalizedTime(GetCurrentAnimationTime() / GetTotalAnimationTime());
        }

        // Counts down the 0.03 s set by DelayedPause and pauses once when it crosses zero.
        if (delayedPauseTime > 0)
        {
            delayedPauseTime -= Time.deltaTime;
            if (delayedPauseTime <= 0)
            {
                Pause();
            }
        }
    }

    void Initialize()
    {
        initialized = true;
        animationClips = new List<string>();
        foreach (AnimationState state in animation)
        {
            if (!state.name.Contains("UnityAux"))
                animationClips.Add(state.name);
        }
        // paused is still true here, so this only stores a speed of 1 for the next Play.
        SetAnimationVelocity(1);
        animation.playAutomatically = false;
        animation.Stop();
        paused = true;
    }

    //This function is used to help with toggling the animation
    public void Play()
    {
        if (!initialized) Initialize();
        // Resuming writes the stored speed back to the frozen states. A part is started only when
        // nothing is playing; while playing, Play steps to the next part.
        if (paused)
        {
            // Cleared before stepping, so the nested PlayAnimationPart does not call Play again.
            paused = false;
            SetAnimationVelocity(animationSpeed);
            if (!animation.isPlaying)
            {
                StartNextAnimationPart();
            }
        }
        else
        {
            StartNextAnimationPart();
        }
    }

    public void Pause()
    {
        if (!initialized) Initialize();
        if (paused) return;

        // Zeroing the speeds keeps each state's time, so Play resumes from the same spot.
        foreach (AnimationState state in animation)
        {
            state.speed = 0;
        }
        
        // Set before forwarding, so a chain of dependents that leads back here stops at the early
        // return.
        paused = true;
        if (dependent != null) dependent.Pause();
    }

    public void DelayedPause()
    {
        delayedPauseTime = 0.03f;
    }

    public void Stop()
    {
        if (!initialized) Initialize();
        animation.Stop();
        paused = true;
        if (dependent != null) dependent.Stop();
        playingWhole = false;
    }

    // This function ignores all animation part names, simply forwarding the animation to whichever
    // part is next.
    public void ForwardAnimation()
    {
        if (!initialized) Initialize();
        // With one part, the part is first placed at 1% of the total time, and then the step wraps
        // back onto that same part.
        if (animationClips.Count == 1)
        {
            PlayAnimationAtNormalizedTime(.01f);
        }
        StartNextAnimationPart();
    }

    // This function ignores all animation part names, simply rewinding the animation to whichever
    // part comes before the animationPlaying.
    public void RewindAnimation()
    {
        if (!initialized) Initialize();
        if (animationClips.Count == 1)
        {
            PlayAnimationAtNormalizedTime(.01f);
        }
        // With parts A, B, C: empty goes to C, B goes to A, and A wraps to C. A name not in the
        // list is played again.
        if (animationPlaying == string.Empty)
        {
            animationPlaying = animationClips[animationClips.Count-1];
        }
        else
        {
            foreach(string state in animationClips)
            {
                if (state == animationPlaying)
                {
                    if (animationClips.IndexOf(state) != 0)
                    {
                        animationPlaying = animationClips[animationClips.IndexOf(state)-1];
                    }
                    else
                    {
                        animationPlaying = animationClips[animationClips.Count -1];
                    }
                    break;
                }
            }
        }
        PlayAnimationPart(animationPlaying);
        
    }

    public void StartNextAnimationPart()
    {
        if (!initialized) Initialize();
        // With parts A, B, C: empty goes to A, A goes to B, and C wraps to A. A name not in the
        // list is played again. An empty part list throws on the index.
        if (animationPlaying == string.Empty)
        {
            animationPlaying = animationClips[0];
        }
        else
        {
            foreach (string state in animationClips)
            {
                if (state == animationPlaying)
                {
                    if (animationClips.IndexOf(state) != animationClips.Count - 1)
                    {
                       animationPlaying = animationClips[animationClips.IndexOf(state)+1];
                    }
                    else
                    {
                        animationPlaying = animationClips[0];
                    }
                    break;
                }
            }
        }
        PlayAnimationPart(animationPlaying);
    }

    public void PlayAnimationPart(string name)
    {
        if (!initialized) Initialize();
        // The event at the clip's end calls DoneAnimatingPart when the part finishes. It is added
        // once per clip, so replaying a part does not fire it again and again.
        foreach (AnimationState state in animation)
        {
            if (state.name == name && !clipsWithEndEvent.Contains(state.clip))
            {
                //Make the end part signal we are done
                state.clip.AddEvent(GetEndAnimationEvent(state.clip.length));
                clipsWithEndEvent.Add(state.clip);
            }
        }

        animationPlaying = name;

        animation.Play(name);

        //Also play any animation that attaches like material animations
        foreach (AnimationState state in animation)
        {
            // Prefix match: part "Door" also blends "Door2UnityAux".
            if (state.name.StartsWith(name) && state.name.Contains("UnityAux"))
            {
                animation.Blend(state.name);
            }
        }

        // Starting a part while paused resumes playback at the stored speed, so seeking also
        // unpauses.
        if (paused)
        {
            Play();
        }
        playingWhole = false;
    }

    public void PlayWholeAnimationFromPart(string name)
    {
        PlayAnimationPart(name);
        // Must come after PlayAnimationPart, which clears playingWhole.
        playingWhole = true;
    }

    // This function will return a new AnimationEvent that will signal the function DoneAnimatingPart
    AnimationEvent GetEndAnimationEvent(float time)
    {
        // Unity invokes the named method on this GameObject's scripts when the clip reaches the
        // event time, here its end.
        AnimationEvent endAnim = new AnimationEvent();

        endAnim.functionName = "DoneAnimatingPart";
        endAnim.time = time;

        return endAnim;
    }

    void DoneAnimatingPart()
    {
        // Only non-looping parts raise the flag. The speeds stay as they are, and the next Play
        // takes the resume branch.
        if (animation[animationPlaying].wrapMode != WrapMode.PingPong
            && animation[animationPlaying].wrapMode != WrapMode.Loop) paused = true;
        if (playingWhole) StartNextAnimationPart();
    }

    public void SetAnimationVelocity(float velocity)
    {
        animationSpeed = velocity;
        // While paused the speed is only kept; Play applies it.
        if (paused) return;
        foreach (AnimationState state in animation)
        {
            // Velocity 2 with defaultAnimationSpeed 0.5 writes a speed of 1.
            state.speed = velocity * defaultAnimationSpeed;
        }
    }

    public float GetAnimationVelocity()
    {
        // Reads only the first state. After Pause every speed is 0, so this returns 0 rather than
        // the stored speed. It returns 1 when there are no states.
        foreach (AnimationState state in animation)
        {
            return state.speed / defaultAnimationSpeed;
        }
        return 1;
    }

    public float GetTotalAnimationTime()
    {
        float time = 0.0f;
        // Sums every state, the UnityAux ones included.
        foreach (AnimationState state in animation)
        {
            time += state.length;
        }
        return time;
    }

    public int GetTotalAnimationFrames()
    {
        if (!initialized) Initialize();
        if (animationClips == null || animationClips.Count <= 0)
            return 1;
        int frames = 0;
        foreach (string name in animationClips)
        {
            // Frames are truncated per part: 30 fps by 1.5 s gives 45, and 24 fps by 0.99 s gives
            // 23.
            frames += (int)(animation[name].clip.frameRate * animation[name].clip.length);
        }
        return frames;
    }

    public float GetCurrentAnimationTime()
    {
        if (animationPlaying == string.Empty)
            return 0;
        float time = 0.0f;
        // Adds the lengths of the parts before the current one; a name not in the list adds all of
        // them.
        foreach (string name in animationClips)
        {
            if (animationPlaying == name)
            {
                break;
            }
            time += animation[name].length;
        }
        // A time of exactly 0 counts the part as complete.
        if (animation[animationPlaying].time == 0)
        {
            time += animation[animationPlaying].length;
        }
        else if (animation[animationPlaying].wrapMode != WrapMode.PingPong)
        {
            time += animation[animationPlaying].time % animation[animationPlaying].length;
        }
        else
        {
            // Odd passes run backwards. Length 2, time 3: normalizedTime 1.5 gives pass 1, so the
            // offset is 2 - 1 = 1. Time 5 gives pass 2, so the offset is 5 % 2 = 1.
            int loops = (int)(animation[animationPlaying].normalizedTime);
            if (loops % 2 == 0)
            {
                time += animation[animationPlaying].time % animation[animationPlaying].length;
            }
            else
            {
                time += animation[animationPlaying].length -
                (animation[animationPlaying].time % animation[animationPlaying].length);
            }
        }
        return time;
    }

    public void PlayAnimationAtNormalizedTime(float time)
    {
        if (!initialized) Initialize();
        string name = string.Empty;
        // Parts A (2 s) and B (3 s), total 5 s: a fraction of 0.6 gives 3 s. A is skipped, leaving
        // 1 s, and B starts at 1 s.
        time *= GetTotalAnimationTime();
        foreach (string animName in animationClips)
        {
            if (time < animation[animName].length)
            {
                name = animName;
                break;
            }
            time -= animation[animName].length;
        }
        
        // No part matched, as with a fraction of 1 or more, so the leftover time goes to the first
        // part. With no parts, nothing plays.
        if (name == string.Empty)
        {
            if (animationClips.Count > 0)
            {
                PlayAnimationPart(animationClips[0]);
                animation[animationClips[0]].time = time;
                animationPlaying = animationClips[0];
            }
            return;
        }
        PlayAnimationPart(name);
        animation[name].time = time;
        animationPlaying = name;
        // The part's aux states get the same offset so they stay aligned with it.
        foreach (AnimationState state in animation)
        {
            if (state.name.StartsWith(name) && state.name.Contains("UnityAux"))
            {
                animation[state.name].time = time;
            }
        }
        
    }

    // this function fixes the animation hopping issue when a new scene is loaded but cannot fully reset the animation (due to prefab-ness
    public void Reload()
    {
        // Clearing the name makes the next step begin at the first part, and
        // GetCurrentAnimationTime return 0.
        animationPlaying = string.Empty;
    }

    public AnimationState currentAnimation()
    {
        if (animationPlaying.Equals(string.Empty))
            return null;
        return animation[animationPlaying];
    }

    public bool IsPlaying()
    {
        return !paused;
    }
    #endregion
}
