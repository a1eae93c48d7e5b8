using UnityEngine;
using System.IO;

public class ScreenshotWrapper
{
    /// <summary>
    /// Writes the PNG bytes to fileName under Application.persistentDataPath.
    /// </summary>
    public static void TakeScreenshot(byte[] png, string fileName)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllBytes(Application.persistentDataPath + "/" + fileName, png);
    }
}
