// Stand-in for Unity's engine: WrapMode.
namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1
    }
}
