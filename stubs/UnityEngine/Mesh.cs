// Stand-in for Unity's engine: Mesh, its arrays copied in and out as Unity does.
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];

        public Vector3[] vertices { get { return (Vector3[])vertexArray.Clone(); } set { vertexArray = (Vector3[])value.Clone(); } }
        /// <summary>
        /// Unlike vertices and Unity, these hand back the stored array itself, not a copy.
        /// </summary>
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public Color[] colors { get { return colors32.Select(c => (Color)c).ToArray(); } }
        public int[] triangles { get; set; } = new int[0];

        public void Clear()
        {
            vertexArray = new Vector3[0];
            uv = uv2 = new Vector2[0];
            colors32 = new Color32[0];
            triangles = new int[0];
        }
    }
}
