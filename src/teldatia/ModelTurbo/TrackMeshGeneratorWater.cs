/*
 * Builds a chunk's water surface as a strip of two-vertex rows (left and right edge) from a
 * TrackMaterialWater, logging an error and adding nothing for any other material. A chunk of
 * uniformly wide, single-coloured points becomes one quad. Otherwise each point adds a row whose v
 * ping-pongs through the texture, bouncing at 0 and 1. The v phase and direction are kept in this
 * class's own statics between chunks and reset by OnStartGeneratorType when the generator type
 * changes or there was none.
 */
using UnityEngine;

public class TrackMeshGeneratorWater : TrackMeshGenerator
{
    //上一次生成的材质UV信息
    static float lastUVoffset = 0;
    static float lastUVsign = 1;

    public TrackMeshGeneratorWater()
        : base(TrackMeshGeneratorType.Water)
    {
        hasFloor = false;
    }

    protected override void OnStartGeneratorType(TrackMeshGenerator lastTrackMeshGenerator, MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, TrackChunk chunk)
    {
        //如果生成类型切换成道路类型
        if (lastTrackMeshGenerator == null || lastTrackMeshGenerator.type != type)
        {
            lastUVoffset = 0;
            lastUVsign = 1;
        }
    }

    protected override void GenerateMesh(MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, TrackChunk chunk)
    {
        if (!(trackMaterial is TrackMaterialWater))
        {
            Debug.LogError("错误: 道路类型应设为Water类型!");
            return;
        }

        TrackMaterialWater waterMat = trackMaterial as TrackMaterialWater;
        TrackPoint trackPoint = trackPoints[0];
        float uLeft = 0;                                //贴图左侧边缘u坐标
        // u spans the point's width in texture widths, so the texture repeats across the water;
        // for example, width 20 with WaterTextureWidth 10 gives uRight 2.
        float uRight = trackPoint.width / waterMat.WaterTextureWidth;//贴图右侧边缘u坐标
        float vTop = 0;                                 //贴图上侧边缘v坐标
        float vBottom = 1;                              //贴图下侧边缘v坐标

        Color32 trackColor = trackPoint.trackColor;

        int trackPointCount = trackPoints.Length;
        int jumpCount = Mathf.CeilToInt(waterMat.WaterTextureLen / trackMaterial.WAYPOINT_INTERPOLATION_RESOLUTION);

        float uvOffsetSize = 1.0f / jumpCount * lastUVsign;//uv偏移的大小，跳跃路径点时材质
        float t0 = 1.0f / (trackPointCount - 1);//插值路径点 t0
        float uvOffset = lastUVoffset;       //uv偏移  						
        float t1 = 0;                        //插值路径点 t1

        float vSum = Mathf.Lerp(vTop, vBottom, uvOffset);
        var uv0 = new Vector2(uLeft, vSum);
        var uv1 = new Vector2(uRight, vSum);

        builder.StartSharedQuads1(trackPoint.left, trackPoint.right, trackColor, trackColor, uv0, uv1, uv0, uv1);

        bool unifyColors = true;
        Color32 baseColor = trackPoints[0].trackColor;
        for (int n = 1; n < trackPointCount; ++n)
        {
            // The single-quad path needs every later point to be at least 1000 wide and to match
            // the first point's red, green and blue. Alpha is not compared, and the first mismatch
            // ends the check.
            if (trackPoints[n].width < 1000f || trackPoints[n].trackColor.r != baseColor.r || trackPoints[n].trackColor.g != baseColor.g || trackPoints[n].trackColor.b != baseColor.b)
            {
                unifyColors = false;
                break;
            }
        }

        if (unifyColors)
        {
            trackPoint = trackPoints[trackPoints.Length - 1];
            // This adds one quad from the first row to the last point's edges, reusing the
            // starting UVs for both ends. Returning here leaves the static v phase unchanged for
            // the next chunk.
            builder.AddSharedQuads1(trackPoint.left, trackPoint.right, trackColor, trackColor, uv0, uv1, uv0, uv1);
            return;
        }

        for (int n = 1; n < trackPointCount; ++n)
        {
            trackPoint = trackPoints[n];
            trackColor = trackPoint.trackColor;

            uvOffset += uvOffsetSize;
            if (uvOffset >= 0.99f)
            {
                uvOffset = 1;
                uvOffsetSize = -uvOffsetSize;
            }
            else if (uvOffset <= 0.01f)
            {
                uvOffset = 0;
                uvOffsetSize = -uvOffsetSize;
            }

            vSum = Mathf.Lerp(vTop, vBottom, uvOffset);
            uv0 = new Vector2(uLeft, vSum);
            uv1 = new Vector2(uRight, vSum);

            t1 += t0;
            if (t1 >= 0.99f)
            {
                t1 = 1;
            }

            float tSum = Mathf.Lerp(vTop, vBottom, t1);
            var t00 = new Vector2(uLeft, tSum);
            var t01 = new Vector2(uRight, tSum);

            // Each row's second UV set runs from v 0 to 1 once over the chunk, driven by t1.
            builder.AddSharedQuads1(trackPoint.left, trackPoint.right, trackColor, trackColor, uv0, uv1, t00, t01);
        }

        lastUVoffset = uvOffset;
        lastUVsign = Mathf.Sign(uvOffsetSize);
    }
}
