// Stand-in for the Unity engine: Light (lighting data, nothing is lit).
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }
}
