// NGUI replacement: input controls (UISlider, UIPopupList, UICheckbox, UIButtonTween) that report by SendMessage.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    /// <summary>The full size of the slider's foreground, in pixels.</summary>
    public Vector2 fullSize = Vector2.zero;

    float mValue = 1f;

    /// <summary>0..1; a change is sent to eventReceiver's functionName with the new value.</summary>
    public float sliderValue
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";

    string mSelection;

    /// <summary>The chosen item; a change is sent to eventReceiver's functionName with the new selection.</summary>
    public string selection
    {
        get { return mSelection; }
        set
        {
            if (mSelection == value) return;
            mSelection = value;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, mSelection, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class UICheckbox : MonoBehaviour
{
    public bool startsChecked = true;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";

    bool mStarted;
    bool mChecked;

    /// <summary>Before Start this is startsChecked; afterwards a change is sent to eventReceiver's functionName with the state.</summary>
    public bool isChecked
    {
        get { return mStarted ? mChecked : startsChecked; }
        set
        {
            if (!mStarted) { startsChecked = value; return; }
            if (mChecked == value) return;
            mChecked = value;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Start()
    {
        mChecked = startsChecked;
        mStarted = true;
    }

    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }
}

public class UIButtonTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public Trigger trigger = Trigger.OnClick;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
    public bool includeChildren;

    List<UITweener> mPlaying = new List<UITweener>();
    int mPlayedSign;

    void OnClick() { if (enabled && trigger == Trigger.OnClick) Play(true); }
    void OnDoubleClick() { if (enabled && trigger == Trigger.OnDoubleClick) Play(true); }
    void OnHover(bool isOver) { Fire(Trigger.OnHover, Trigger.OnHoverTrue, Trigger.OnHoverFalse, isOver); }
    void OnPress(bool isPressed) { Fire(Trigger.OnPress, Trigger.OnPressTrue, Trigger.OnPressFalse, isPressed); }
    void OnActivate(bool isActive) { Fire(Trigger.OnActivate, Trigger.OnActivateTrue, Trigger.OnActivateFalse, isActive); }
    void OnSelect(bool isSelected) { Fire(Trigger.OnSelect, Trigger.OnSelectTrue, Trigger.OnSelectFalse, isSelected); }

    /// <summary>The plain trigger plays forward on true and back on false; the True/False forms play forward on that state only.</summary>
    void Fire(Trigger plain, Trigger onTrue, Trigger onFalse, bool state)
    {
        if (!enabled) return;
        if (trigger == plain) Play(state);
        else if (trigger == (state ? onTrue : onFalse)) Play(true);
    }

    /// <summary>Plays the target's tweens (in tweenGroup) in playDirection, or against it when forward is false.</summary>
    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeInHierarchy)
        {
            if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
            go.SetActive(true);
        }
        int sign = (forward ? 1 : -1) * (int)playDirection;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        mPlaying.Clear();
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            if (resetOnPlay) tw.Reset();
            if (playDirection == Direction.Toggle) tw.Toggle();
            else tw.Play(sign > 0);
            mPlaying.Add(tw);
            mPlayedSign = playDirection == Direction.Toggle ? (int)tw.direction : sign;
        }
    }

    void Update()
    {
        if (disableWhenFinished == DisableCondition.DoNotDisable || mPlaying.Count == 0) return;
        foreach (UITweener tw in mPlaying)
            if (tw.enabled) return;
        // Every played tween has ended: the target goes inactive if they ended in the configured direction.
        mPlaying.Clear();
        if (mPlayedSign == (int)disableWhenFinished)
            (tweenTarget != null ? tweenTarget : gameObject).SetActive(false);
    }
}
