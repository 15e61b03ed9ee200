// Stand-in for Unity's engine: Camera. The renderer is not rebuilt: WorldToScreenPoint gives the
// point in the camera's space, whose z is the depth along its forward as in Unity.
namespace UnityEngine
{
    public class Camera : Component
    {
        public float farClipPlane { get; set; } = 1000f;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return Quaternion.Inverse(transform.rotation) * (position - transform.position);
        }
    }
}
