/*
 * Loads a lesson's objects and their texts by passing the file name to XmlManipulator's resource
 * loader as a LessonObjects type.
 */
using UnityEngine;


public class LessonObjectsManipulator
{
    public LessonObjectsManipulator()
    {
    }

    public static LessonObjects LoadLessonObjects(string fileName)
    {
        XmlManipulator loader = new XmlManipulator();
        return loader.LoadObjectsXMLFromResources(typeof(LessonObjects), fileName);
    }
}
