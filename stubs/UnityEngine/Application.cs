// Stand-in for the Unity engine: Application and RuntimePlatform.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public sealed class Application
    {
        public static string loadedLevelName { get { return UnityHost.LoadedLevelName; } }
        public static RuntimePlatform platform { get { return UnityHost.Platform; } }

        public static string dataPath
        {
            get { Directory.CreateDirectory(UnityHost.DataPath); return UnityHost.DataPath; }
        }

        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(UnityHost.PersistentDataPath); return UnityHost.PersistentDataPath; }
        }

        public static void LoadLevel(int index)
        {
            string[] names = UnityHost.LevelNames;
            string name = names != null && index >= 0 && index < names.Length ? names[index] : string.Empty;
            UnityHost.RequestLoadLevel(index, name);
        }

        public static void LoadLevel(string name)
        {
            int index = UnityHost.LevelNames == null ? -1 : Array.IndexOf(UnityHost.LevelNames, name);
            UnityHost.RequestLoadLevel(index, name);
        }

        /// <summary>
        /// Quit and OpenURL only record the request on the host, unlike Unity, where Quit closes a
        /// built player and OpenURL opens the address in the system browser.
        /// </summary>
        public static void Quit() { UnityHost.QuitRequested = true; }

        public static void OpenURL(string url) { UnityHost.OpenedUrls.Add(url); }
    }
}
