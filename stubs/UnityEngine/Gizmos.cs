// Stand-in for Unity's engine: Gizmos. The renderer is not rebuilt: the lines asked for are kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; }
        public static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();

        /// <summary>
        /// Ignores matrix, unlike Unity.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { lines.Add((from, to, color)); }
    }
}
