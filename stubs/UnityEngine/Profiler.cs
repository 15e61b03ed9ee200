// Stand-in for Unity's engine: Profiler, which does nothing here.
namespace UnityEngine
{
    public static class Profiler
    {
        public static void BeginSample(string name) { }
        public static void EndSample() { }
    }
}
