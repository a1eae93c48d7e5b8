/*
 * Tween mark with no extra fields, used by SmokeControl's mark list.
 */
using UnityEngine;

[System.Serializable]
public class SmokeMark : TweenMark {}
