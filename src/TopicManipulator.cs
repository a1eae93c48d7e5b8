/*
 * Loads a Topic from a Resources text asset by name, returning null when the asset is missing or
 * empty.
 */
using UnityEngine;


public class TopicManipulator
{
    public TopicManipulator()
    {
    }

    public static Topic LoadTopic(string fileName)
    {
        XmlManipulator loader = new XmlManipulator();
        Topic topic = loader.LoadXMLFromResources(typeof(Topic), fileName);
        if (topic != null)
        {
            return topic;
        }
        return null;
    }
}
