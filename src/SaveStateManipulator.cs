using UnityEngine;
using System.IO;

/// <summary>
/// Snapshots live in Application.persistentDataPath as "<fileName>.xml"; fileName may hold the
/// topic's folders.
/// </summary>
public class SaveStateManipulator
{
    public static void PersistSaveState(string fileName, SaveState state)
    {
        XmlManipulator writer = new XmlManipulator();
        writer.CreateXML(state, fileName, Application.persistentDataPath);
    }

    /// <summary>
    /// Returns null when the file is missing or empty.
    /// </summary>
    public static SaveState LoadSaveState(string fileName)
    {
        XmlManipulator loader = new XmlManipulator();
        return (SaveState)loader.LoadXML(typeof(SaveState), fileName, Application.persistentDataPath);
    }

    public static void TrashSaveState(string fileName)
    {
        File.Delete(Application.persistentDataPath + "/" + fileName + ".xml");
    }
}
