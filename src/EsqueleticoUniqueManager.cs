/*
 * Only renames the MainMenuBtn scene object to AnatomiaBtn at start; every other hook keeps the
 * base no-op.
 */
using UnityEngine;

public class EsqueleticoUniqueManager : UniqueLessonManager
{
    protected override void Initialize()
    {
        GameObject.Find("MainMenuBtn").name = "AnatomiaBtn";
    }
}
