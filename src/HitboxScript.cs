using UnityEngine;

/// <summary>
/// Sits on an extra hitbox of a SelectableObject, so a click on the hitbox counts for its owner.
/// </summary>
public class HitboxScript : MonoBehaviour
{
    public SelectableObject sel;
}
