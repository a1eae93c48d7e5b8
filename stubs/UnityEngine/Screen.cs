// Stand-in for the Unity engine: Screen (size set by the host).
namespace UnityEngine
{
    public sealed class Screen
    {
        internal static int w = 1024, h = 768;

        public static int width { get { return w; } }
        public static int height { get { return h; } }
    }
}
