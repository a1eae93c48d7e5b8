using UnityEngine;
using AnimationOrTween;
using System.Collections.Generic;
using AnimDictionary = System.Collections.Generic.Dictionary<string, UnityEngine.AnimationState>;

namespace AnimationOrTween
{
    public enum Direction
    {
        /// <summary>
        /// The values are signs, so a direction can multiply a playback rate or step.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    };

    /// <summary>
    /// When to enable the target animations along with what sort of condition to expect.
    /// </summary>

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    };

    /// <summary>
    /// When to disable the target animations along with what sort of condition to expect.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// A disable condition's sign matches the Direction in which playback ended.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    };

    /// <summary>
    /// Used to declare when the event should occur
    /// </summary>

    public enum Trigger
    {
        /// <summary>
        /// Hover, press, activate and select each have a plain form plus True and False forms for
        /// one state change only.
        /// </summary>
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    };
}
