// Stand-in for Unity's engine: Time; the host sets the clock.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; set; }
        public static float realtimeSinceStartup { get; set; }
    }
}
