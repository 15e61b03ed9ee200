// Stand-in for Unity's engine: Graphics. The renderer is not rebuilt: what it is asked to draw is kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Graphics
    {
        public static readonly List<(Mesh mesh, Vector3 position, Quaternion rotation, Material material)> drawnMeshes = new List<(Mesh, Vector3, Quaternion, Material)>();

        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer)
        {
            drawnMeshes.Add((mesh, position, rotation, material));
        }
    }
}
