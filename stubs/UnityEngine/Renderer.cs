// Stand-in for Unity's engine: Renderer (what lightmap baking leaves on it, and its material).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
        public Material material { get; set; }
    }
}
