// Stand-in for Unity's engine: Animation (a field type only).
namespace UnityEngine
{
    public class Animation : Component
    {
    }
}
