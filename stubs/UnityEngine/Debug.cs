// Stand-in for Unity's engine: Debug, printing to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }
}
