// Stand-in for the Unity engine: Resources.Load from "Resources/" beside the build output, and TextAsset.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        public string text { get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return (byte[])data.Clone(); } }

        public override string ToString() { return text; }
    }

    public sealed class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm" };
        static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ext in TextExtensions)
                    if (File.Exists(basePath + ext)) return Named(new TextAsset(File.ReadAllBytes(basePath + ext)), path);
            if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D)))
                foreach (string ext in ImageExtensions)
                    if (File.Exists(basePath + ext)) return Named(new Texture2D(2, 2), path);
            return null;
        }

        static Object Named(Object o, string path)
        {
            o.name = Path.GetFileName(path);
            return o;
        }
    }
}
