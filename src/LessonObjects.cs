using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The objects of a lesson with their texts, as read from the "_objs" file of a topic.
/// </summary>
public class LessonObjects
{
    public struct LessonObjectsData
    {
        public List<LessonObject> objects;
    }

    public LessonObjectsData data;
    public LessonObjects() { }
}

public class LessonObject
{
    // The scene object's unique ID (its name when the SelectableObject has no ID).
    public string ID;
    // One entry per language slot, indexed by SelectableObjectsDisplayNames.GetLanguage().
    public List<Language> languages;
    public LessonObject() { }
}
