// Stand-in for the Unity engine: TextMesh (3D text data; its MeshRenderer holds the material).
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
