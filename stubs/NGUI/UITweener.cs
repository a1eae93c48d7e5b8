// NGUI replacement: tweens (UITweener base and TweenScale) advanced each Update.
using System;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public int tweenGroup;
    /// <summary>When a Once play ends, callWhenFinished is sent to eventReceiver with this tweener.</summary>
    public GameObject eventReceiver;
    public string callWhenFinished;

    float mFactor;
    int mSign = 1;

    /// <summary>Progress 0..1 of the tween.</summary>
    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); Sample(mFactor); }
    }

    public Direction direction { get { return mSign < 0 ? Direction.Reverse : Direction.Forward; } }

    /// <summary>Runs the tween toward 1 (forward) or toward 0 from where it is.</summary>
    public void Play(bool forward)
    {
        mSign = forward ? 1 : -1;
        enabled = true;
    }

    public void Toggle()
    {
        Play(mSign < 0);
    }

    /// <summary>Puts the tween back at the start of its current direction.</summary>
    public void Reset()
    {
        mFactor = mSign < 0 ? 1f : 0f;
        Sample(mFactor);
    }

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor += step * mSign;
        bool finished = false;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mSign = -1; }
            else if (mFactor < 0f) { mFactor = -mFactor; mSign = 1; }
            mFactor = Mathf.Clamp01(mFactor);
        }
        else if (mFactor >= 1f || mFactor <= 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            finished = true;
        }
        Sample(mFactor);
        if (finished)
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Sample(float factor)
    {
        float t = factor;
        if (method == Method.EaseIn) t = 1f - Mathf.Cos(factor * Mathf.PI * 0.5f);
        else if (method == Method.EaseOut) t = Mathf.Sin(factor * Mathf.PI * 0.5f);
        else if (method == Method.EaseInOut) t = factor - Mathf.Sin(factor * 2f * Mathf.PI) / (2f * Mathf.PI);
        OnUpdate(t);
    }

    /// <summary>Applies the eased factor to the target property.</summary>
    protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}
