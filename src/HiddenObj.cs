/*
 * Serializable pair of a GameObject and an animation part name.
 */
using UnityEngine;

[System.Serializable]
public class HiddenObj
{
    public GameObject obj;
    public string animationPart;
}
