// Stand-in for Unity's engine: Application; the host sets isPlaying.
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Settable here; in Unity it is read-only.
        /// </summary>
        public static bool isPlaying { get; set; }
    }
}
