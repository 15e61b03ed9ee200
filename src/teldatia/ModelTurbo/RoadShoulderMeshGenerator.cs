/*
 * Base for road shoulder generators that write into a shared MeshBuilder; its static GenerateStrip
 * also serves side walls. GenerateStrip turns each track point into one row of two vertices, inner
 * and outer, offset from the track edge, and joins the rows into a single quad strip textured from
 * a rectangle of the material's texture.
 */
using UnityEngine;

public abstract class RoadShoulderMeshGenerator
{
    public RoadShoulderMeshGeneratorType type;

    protected RoadShoulderMeshGenerator(RoadShoulderMeshGeneratorType type)
    {
        this.type = type;
    }

    public abstract void GenerateMesh(MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, TrackChunk chunk, TrackChunk lastChunk);

    //赛道一侧的一条: 剖面中从 inner 到 outer (x 从赛道边缘向外, y 沿法线); 墙的外端再升高每个点的墙高
    public static void GenerateStrip(MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, bool isLeft, Vector3 inner, Vector3 outer, bool wall, RoadShoulderTextureAttribute texture)
    {
        float u0 = texture.textureRect.x / trackMaterial.TextureWidth;
        float u1 = texture.textureRect.xMax / trackMaterial.TextureWidth;
        // Rect y becomes v as one minus its share of the height; with y 0, yMax 64 and height 256,
        // v runs from 1 to 0.75.
        float v0 = 1f - texture.textureRect.y / trackMaterial.TextureHeight;
        float v1 = 1f - texture.textureRect.yMax / trackMaterial.TextureHeight;
        if (texture.isFlipX) { float u = u0; u0 = u1; u1 = u; }
        if (texture.isFlipY) { float v = v0; v0 = v1; v1 = v; }

        float distance = 0;
        for (int n = 0; n < trackPoints.Length; n++)
        {
            TrackPoint point = trackPoints[n];
            if (n > 0) distance += Vector3.Distance(point.position, trackPoints[n - 1].position);

            Vector3 edge = isLeft ? point.left : point.right;
            Vector3 outward = (isLeft ? point.left - point.right : point.right - point.left).normalized;
            Vector3 a = edge + outward * inner.x + point.normal * inner.y;
            Vector3 b = edge + outward * outer.x + point.normal * (outer.y + (wall ? point.height : 0));
            Color32 color = wall ? point.sidewallColor : point.trackColor;
            // PingPong makes v go from v0 to v1 over textureLen of distance and back again, so the
            // texture mirrors instead of jumping; with textureLen 10, distance 15 gives the same v
            // as 5.
            float v = Mathf.Lerp(v0, v1, Mathf.PingPong(distance / texture.textureLen, 1f));
            Vector2 uvA = new Vector2(u0, v);
            Vector2 uvB = new Vector2(u1, v);

            //每行从左到右
            Vector3 left = isLeft ? b : a;
            Vector3 right = isLeft ? a : b;
            Vector2 uvLeft = isLeft ? uvB : uvA;
            Vector2 uvRight = isLeft ? uvA : uvB;
            if (n == 0)
                builder.StartSharedQuads1(left, right, color, color, uvLeft, uvRight, uvLeft, uvRight);
            else
                builder.AddSharedQuads1(left, right, color, color, uvLeft, uvRight, uvLeft, uvRight);
        }
    }
}
