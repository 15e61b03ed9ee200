// Stand-in for Unity's engine: ExecuteInEditMode.
namespace UnityEngine
{
    public class ExecuteInEditMode : System.Attribute
    {
    }
}
