// Stand-in for Unity's engine: HideInInspector.
namespace UnityEngine
{
    public class HideInInspector : System.Attribute
    {
    }
}
