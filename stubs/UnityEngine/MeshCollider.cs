// Stand-in for Unity's engine: MeshCollider, holding the mesh that physics would collide with.
namespace UnityEngine
{
    public class MeshCollider : Component
    {
        public Mesh sharedMesh { get; set; }
    }
}
