/*
 * Adds no members, so all behaviour comes from UniqueLessonManager unchanged.
 */
using UnityEngine;

public class DefaultUniqueImplementation : UniqueLessonManager {
}
