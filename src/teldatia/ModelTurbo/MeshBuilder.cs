/*
 * Collects vertices, colors and two UV channels in parallel lists one row at a time and turns them
 * into a Unity Mesh. A Start call opens a strip with its first row; each Add call appends a row
 * and joins it to the previous one with two triangles per gap. The wrapper pairs differ only in
 * row width and in whether the second UV channel gets its own values.
 */
using System.Collections.Generic;
using UnityEngine;

//逐行生成网格: 每行与上一行连成四边形
public class MeshBuilder
{
    Mesh mesh;
    List<Vector3> vertices = new List<Vector3>();
    List<Color32> colors = new List<Color32>();
    List<Vector2> uvs = new List<Vector2>();
    List<Vector2> uvs2 = new List<Vector2>();
    List<int> triangles = new List<int>();
    /// <summary>
    /// Index in vertices of the first vertex of the newest row; AddRow reads it as the previous row
    /// before overwriting it.
    /// </summary>
    int rowStart;

    public void ReuseMesh(Mesh mesh)
    {
        this.mesh = mesh;
    }

    public bool IsEmpty()
    {
        return vertices.Count == 0;
    }

    public void Clear()
    {
        vertices.Clear();
        colors.Clear();
        uvs.Clear();
        uvs2.Clear();
        triangles.Clear();
    }

    public Mesh GetMesh(bool clear)
    {
        if (mesh == null) mesh = new Mesh();
        // Cleared before the new arrays go in, since Unity rejects a vertex array smaller than
        // what the old triangles index.
        mesh.Clear();
        mesh.vertices = vertices.ToArray();
        mesh.colors32 = colors.ToArray();
        mesh.uv = uvs.ToArray();
        mesh.uv2 = uvs2.ToArray();
        mesh.triangles = triangles.ToArray();
        // With false the lists stay, so later rows extend the same geometry.
        if (clear) Clear();
        return mesh;
    }

    public void StartDefaultTrack(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3, Color32 c0, Color32 c1, Color32 c2, Color32 c3,
        Vector2 uv0, Vector2 uv1, Vector2 uv2, Vector2 uv3, Vector2 uv20, Vector2 uv21, Vector2 uv22, Vector2 uv23)
    {
        StartRow(new[] { v0, v1, v2, v3 }, new[] { c0, c1, c2, c3 }, new[] { uv0, uv1, uv2, uv3 }, new[] { uv20, uv21, uv22, uv23 });
    }

    public void AddDefaultTrack(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3, Color32 c0, Color32 c1, Color32 c2, Color32 c3,
        Vector2 uv0, Vector2 uv1, Vector2 uv2, Vector2 uv3, Vector2 uv20, Vector2 uv21, Vector2 uv22, Vector2 uv23)
    {
        AddRow(new[] { v0, v1, v2, v3 }, new[] { c0, c1, c2, c3 }, new[] { uv0, uv1, uv2, uv3 }, new[] { uv20, uv21, uv22, uv23 });
    }

    public void StartSharedQuads1(Vector3 v0, Vector3 v1, Color32 c0, Color32 c1, Vector2 uv0, Vector2 uv1, Vector2 uv20, Vector2 uv21)
    {
        StartRow(new[] { v0, v1 }, new[] { c0, c1 }, new[] { uv0, uv1 }, new[] { uv20, uv21 });
    }

    public void AddSharedQuads1(Vector3 v0, Vector3 v1, Color32 c0, Color32 c1, Vector2 uv0, Vector2 uv1, Vector2 uv20, Vector2 uv21)
    {
        AddRow(new[] { v0, v1 }, new[] { c0, c1 }, new[] { uv0, uv1 }, new[] { uv20, uv21 });
    }

    public void StartEndless(Vector3[] rowVertices, Color32[] rowColors, Vector2[] rowUvs)
    {
        StartRow(rowVertices, rowColors, rowUvs, rowUvs);
    }

    public void AddEndless(Vector3[] rowVertices, Color32[] rowColors, Vector2[] rowUvs)
    {
        AddRow(rowVertices, rowColors, rowUvs, rowUvs);
    }

    void StartRow(Vector3[] rowVertices, Color32[] rowColors, Vector2[] rowUvs, Vector2[] rowUvs2)
    {
        rowStart = vertices.Count;
        vertices.AddRange(rowVertices);
        colors.AddRange(rowColors);
        uvs.AddRange(rowUvs);
        uvs2.AddRange(rowUvs2);
    }

    void AddRow(Vector3[] rowVertices, Color32[] rowColors, Vector2[] rowUvs, Vector2[] rowUvs2)
    {
        int last = rowStart;
        StartRow(rowVertices, rowColors, rowUvs, rowUvs2);
        // The new row must have as many vertices as the previous one. Example: previous row at 0
        // and 1, new row at 2 and 3 gives one quad, triangles (0,2,3) and (0,3,1).
        for (int k = 0; k < rowVertices.Length - 1; k++)
            triangles.AddRange(new[] { last + k, rowStart + k, rowStart + k + 1, last + k, rowStart + k + 1, last + k + 1 });
    }
}
