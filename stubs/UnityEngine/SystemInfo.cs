// Stand-in for Unity's engine: SystemInfo, read from this machine.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static int systemMemorySize { get { return (int)(System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }
}
