/*
 * Builds a chunk's floor as rows of four vertices per track point: left edge, left segment, right
 * segment and right edge. For River materials it first builds a finer river surface whose rows are
 * padded to equal length. Floor v ping-pongs inside the material's floor rect as rows advance, and
 * the phase and direction sit in statics so the next chunk continues from here.
 * OnStartGeneratorType resets them when the previous generator was null or of another type, and
 * with a collider builder set, River floor rows go to that builder instead.
 */
using UnityEngine;

public class TrackMeshGeneratorDefault : TrackMeshGenerator
{
    //上一次生成的材质UV信息
    static float lastUVoffset = 0;
    /// <summary>
    /// Shared by every instance: lastUVoffset is the v phase, from 0 to 1 across the rect, and
    /// lastUVsign is the step direction, +1 or -1, handed to the next chunk.
    /// </summary>
    static float lastUVsign = 1;

    //碰撞网络的竖向网格
    MeshBuilder colliderMeshBuilder;

    //构造函数
    public TrackMeshGeneratorDefault()
        : base(TrackMeshGeneratorType.Default)
    { }

    //collider 碰撞默认轨道
    public void SetColliderMeshCollider(MeshBuilder meshBuilder)
    {
        // When set, River floor rows go here instead of the main builder, while the river surface
        // rows still go to the main builder.
        colliderMeshBuilder = meshBuilder;
    }

    //当开始生成器时
    protected override void OnStartGeneratorType(TrackMeshGenerator lastTrackMeshGenerator, MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, TrackChunk chunk)
    {
        //如果生成类型切换成道路类型
        if (lastTrackMeshGenerator == null || lastTrackMeshGenerator.type != type)
        {
            lastUVoffset = 0;
            lastUVsign = 1;
        }
    }

    //生成网格信息
    protected override void GenerateMesh(MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, TrackChunk chunk)
    {
        //如果生成时河床
        if (trackMaterial.type == TrackMaterialType.River)
        {
            //生成河床
            float riverUVoffset = lastUVoffset, riverUVsign = lastUVsign;
            GenerateMeshRiver(builder, trackPoints, trackMaterial, chunk);
            // Restoring makes the floor pass start at the same v as the river pass and discards
            // the river's end phase. The floor's end phase is what the next chunk inherits.
            lastUVoffset = riverUVoffset;
            lastUVsign = riverUVsign;
        }

        //获取 u 坐标,左侧point

        //贴图左侧边缘u坐标
        float uLeft = trackMaterial.FloorTextureRect.x / trackMaterial.TextureWidth;
        //贴图右侧边缘u坐标
        float uRight = (trackMaterial.FloorTextureRect.xMax - 1) / trackMaterial.TextureWidth;

        //贴图上侧边缘v坐标
        float vTop = 1f - trackMaterial.FloorTextureRect.y / trackMaterial.TextureHeight;
        //贴图下侧边缘v坐标
        float vBottom = 1f - (trackMaterial.FloorTextureRect.yMax - 1) / trackMaterial.TextureHeight;

        //轨道点 
        TrackPoint trackPoint = trackPoints[0];

        //颜色的质量
        Color32 trackColor = trackPoint.trackColor;

        //轨道路径点树
        int trackPointCount = trackPoints.Length;

        //左分段
        Vector3 leftSegment = trackPoint.leftSegment;

        //右分段
        Vector3 rightSegment = trackPoint.rightSegment;

        //跳跃材质纹理时点
        int jumpCount = Mathf.CeilToInt(trackMaterial.FloorTextureLen / trackMaterial.WAYPOINT_INTERPOLATION_RESOLUTION);

        // jumpCount is how many rows it takes to cross the rect once. For example, FloorTextureLen
        // 10 with resolution 2.5 gives 4, so each row moves v by 0.25 in the direction inherited
        // from the last chunk.
        float uvOffsetSize = 1.0f / jumpCount * lastUVsign;//uv偏移的大小，跳跃路径点时材质
        // The second UV set moves by t0 per row and reaches the rect's far edge at the last point;
        // 5 points give 0.25.
        float t0 = 1.0f / (trackPointCount - 1);//插值路径点 t0
        float uvOffset = lastUVoffset;       //uv偏移  						
        float t1 = 0;                        //插值路径点 t1

        // vTop and vBottom subtract the rect's y from 1, so a larger pixel y gives a smaller v.
        // xMax - 1 and yMax - 1 keep the edges on the rect's last pixel.
        float vSum = Mathf.Lerp(vTop, vBottom, uvOffset);
        float dL0 = Vector3.Distance(trackPoint.left, leftSegment);
        float dS0 = Vector3.Distance(leftSegment, rightSegment);
        float dR0 = Vector3.Distance(trackPoint.right, rightSegment);
        float dSum = dL0 + dS0 + dR0;
        // Segment u values split the rect by the three edge lengths. For example, dL0 2, dS0 6 and
        // dR0 2 put u00 at 0.2 and u01 at 0.8 of the way from uLeft to uRight.
        float u00 = Mathf.Lerp(uLeft, uRight, dL0 / dSum);
        float u01 = Mathf.Lerp(uLeft, uRight, 1 - dR0 / dSum);

        // UVs follow the vertex order left, left segment, right segment, right. The first row
        // passes the same four UVs for both UV sets.
        Vector2 uv00 = new Vector2(uLeft, vSum);
        Vector2 uv01 = new Vector2(uRight, vSum);
        Vector2 uv02 = new Vector2(u00, vSum);
        Vector2 uv03 = new Vector2(u01, vSum);

        if (trackMaterial.type == TrackMaterialType.River && colliderMeshBuilder != null)
        {
            colliderMeshBuilder.StartDefaultTrack(
            trackPoint.left, leftSegment, rightSegment, trackPoint.right,
            trackColor, trackColor, trackColor, trackColor,
            uv00, uv02, uv03, uv01,
            uv00, uv02, uv03, uv01);
        }
        else
        {
            builder.StartDefaultTrack(
                trackPoint.left, leftSegment, rightSegment, trackPoint.right, 
                trackColor, trackColor, trackColor, trackColor, 
                uv00, uv02, uv03, uv01,
                uv00, uv02, uv03, uv01);
        }

        Vector3 nextDir = trackPoints[trackPoints.Length - 1].position - trackPoints[0].position;
        nextDir.y = 0;
        nextDir.Normalize();

        Vector2 nextDir2 = new Vector2(nextDir.x, nextDir.z);

        // Create quads for all the points
        for (int n = 1; n < trackPointCount; ++n)
        {
            trackPoint = trackPoints[n];
            trackColor = trackPoint.trackColor;

            // v ping-pongs instead of wrapping. With step 0.25 from 0 it goes 0.25, 0.5, 0.75,
            // then 1.0 passes 0.99, is pinned to 1 and the step flips, running back down to 0
            // where it flips again. The 0.99 and 0.01 thresholds let float drift still trigger the
            // flip.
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

            // t1 is pinned at 1 so that summing t0 still lands the last row exactly on vBottom.
            t1 += t0;
            if (t1 >= 0.99f)
            {
                t1 = 1;
            }

            TrackPoint lastTracPoint = trackPoints[n - 1];
            Vector2 point2 = new Vector2(trackPoint.position.x, trackPoint.position.z);
            Vector2 lastPoint2 = new Vector2(lastTracPoint.position.x, lastTracPoint.position.z);
            Vector2 point2dir = (point2 - lastPoint2).normalized;
            // A row is coloured red on all four vertices if its horizontal step from the previous
            // point is under 0.5 units, or points more than 75 degrees from the chunk's
            // first-to-last heading. For example, a step that doubles back at 180 degrees is red.
            if ((point2 - lastPoint2).magnitude < 0.5f || Vector2.Angle(point2dir, nextDir2) > 75)
                trackColor = Color.red;

            vSum = Mathf.Lerp(vTop, vBottom, uvOffset);
            uv00 = new Vector2(uLeft, vSum);
            uv01 = new Vector2(uRight, vSum);

            leftSegment = trackPoint.leftSegment;
            rightSegment = trackPoint.rightSegment;
            dL0 = Vector3.Distance(trackPoint.left, leftSegment);
            dS0 = Vector3.Distance(leftSegment, rightSegment);
            dR0 = Vector3.Distance(trackPoint.right, rightSegment);
            dSum = dL0 + dS0 + dR0;
            u00 = Mathf.Lerp(uLeft, uRight, dL0 / dSum);
            u01 = Mathf.Lerp(uLeft, uRight, 1 - dR0 / dSum);

            uv02 = new Vector2(u00, vSum);
            uv03 = new Vector2(u01, vSum);

            float tSum = Mathf.Lerp(vTop, vBottom, t1);

            Vector2 t00 = new Vector2(uLeft, tSum);
            Vector2 t01 = new Vector2(uRight, tSum);
            Vector2 t02 = new Vector2(u00, tSum);
            Vector2 t03 = new Vector2(u01, tSum);

            if (trackMaterial.type == TrackMaterialType.River && colliderMeshBuilder != null)
            {
                colliderMeshBuilder.AddDefaultTrack(
                trackPoint.left, leftSegment, rightSegment, trackPoint.right,
                trackColor, trackColor, trackColor, trackColor,
                uv00, uv02, uv03, uv01,
                t00, t02, t03, t01);
            }
            else
            {
                builder.AddDefaultTrack(
                    trackPoint.left, leftSegment, rightSegment, trackPoint.right, 
                    trackColor, trackColor, trackColor, trackColor, 
                    uv00, uv02, uv03, uv01,
                    t00, t02, t03, t01);
            }
        }

        // Keeping the sign as well as the offset lets the next chunk keep going the same way. For
        // example, a chunk that ends at 0.75 while descending is followed by one that continues at
        // 0.5.
        lastUVoffset = uvOffset;
        lastUVsign = Mathf.Sign(uvOffsetSize);
    }

    //生成网格信息
    private void GenerateMeshRiver(MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, TrackChunk chunk)
    {
        //贴图左侧边缘u坐标
        float uLeft = 1;
        //贴图右侧边缘u坐标
        float uRight = 0;
        //轨道点 
        TrackPoint trackPoint = trackPoints[0];

        //颜色的质量
        Color32 trackColor = trackPoint.trackColor;

        //轨道路径点树
        int trackPointCount = trackPoints.Length;

        //左分段
        Vector3 leftSegment = trackPoint.leftSegment;

        //右分段
        Vector3 rightSegment = trackPoint.rightSegment;

        //跳跃材质纹理时点
        int jumpCount = Mathf.CeilToInt(trackMaterial.FloorTextureLen / trackMaterial.WAYPOINT_INTERPOLATION_RESOLUTION);

        // Unlike the floor pass, v here is only added to, never bounced or clamped, so after
        // jumpCount steps it passes 1.
        float uvOffsetSize = 1.0f / jumpCount * lastUVsign;//uv偏移的大小，跳跃路径点时材质
        float uvOffset = lastUVoffset;       //uv偏移  						

        VerticesAttribute[] verticesAttributeGroupLR = new VerticesAttribute[trackPointCount];
        verticesAttributeGroupLR[0] = new VerticesAttribute();

        //添加所有的 UV
        AddRiverAllUV(trackPoint, trackMaterial, trackColor, uvOffset, verticesAttributeGroupLR[0]);

        //找出最大分段
        int[] maxCounts = new int[3];
        // maxCounts starts as the first row's per-segment counts and ends as the largest count of
        // each segment over all rows.
        System.Array.Copy(verticesAttributeGroupLR[0].counts, maxCounts, maxCounts.Length);

        Vector3 nextDir = trackPoints[trackPoints.Length - 1].position - trackPoints[0].position;
        nextDir.y = 0;
        nextDir.Normalize();

        Vector2 nextDir2 = new Vector2(nextDir.x, nextDir.z);

        for (int n = 1; n < trackPointCount; ++n)
        {
            trackPoint = trackPoints[n];
            trackColor = trackPoint.trackColor;
            uvOffset += uvOffsetSize;

            TrackPoint lastTracPoint = trackPoints[n - 1];
            Vector2 point2 = new Vector2(trackPoint.position.x, trackPoint.position.z);
            Vector2 lastPoint2 = new Vector2(lastTracPoint.position.x, lastTracPoint.position.z);
            Vector2 point2dir = (point2 - lastPoint2).normalized;
            if ((point2 - lastPoint2).magnitude < 0.5f || Vector2.Angle(point2dir, nextDir2) > 75)
                trackColor = Color.red;

            verticesAttributeGroupLR[n] = new VerticesAttribute();

            //添加所有的 UV
            AddRiverAllUV(trackPoint, trackMaterial, trackColor, uvOffset, verticesAttributeGroupLR[n]);

            for (int count = 0; count < maxCounts.Length; count++)
            {
                maxCounts[count] = Mathf.Max(maxCounts[count], verticesAttributeGroupLR[n].counts[count]);
            }
        }

        // Rows are padded so every row has the same number of vertices per segment. For example,
        // counts {3,2,3} against maxCounts {3,4,3} insert two copies of the middle block's first
        // vertex, colour and UV at that block's start.
        for (int n = 0; n < verticesAttributeGroupLR.Length; n++)
        {
            int vsum = 0;
            for (int count = 0; count < maxCounts.Length; count++)
            {
                int offset = maxCounts[count] - verticesAttributeGroupLR[n].counts[count];
                Vector3 vertice = verticesAttributeGroupLR[n].vertices[vsum];
                Vector2 uv = verticesAttributeGroupLR[n].uvs[vsum];
                Color32 color = verticesAttributeGroupLR[n].colors[vsum];
                while (offset > 0)
                {
                    verticesAttributeGroupLR[n].vertices.Insert(vsum, vertice);
					verticesAttributeGroupLR[n].colors.Insert(vsum, color);
                    verticesAttributeGroupLR[n].uvs.Insert(vsum, uv);
                    offset--;
                }
                // After padding, every segment block in a row is maxCounts[count] long, so vsum
                // steps to the start of the next block.
                vsum += maxCounts[count];
            }
        }

        // Reverse flips each list in place into left-to-right order. The first row starts the
        // strip and each later row is appended to it.
        for (int n = 0; n < verticesAttributeGroupLR.Length; n++)
        {
            if (n == 0)
                builder.StartEndless(verticesAttributeGroupLR[n].Reverse(verticesAttributeGroupLR[n].vertices).ToArray(),
                verticesAttributeGroupLR[n].Reverse(verticesAttributeGroupLR[n].colors).ToArray(),
                verticesAttributeGroupLR[n].Reverse(verticesAttributeGroupLR[n].uvs).ToArray());
            else
                builder.AddEndless(verticesAttributeGroupLR[n].Reverse(verticesAttributeGroupLR[n].vertices).ToArray(),
                verticesAttributeGroupLR[n].Reverse(verticesAttributeGroupLR[n].colors).ToArray(),
                verticesAttributeGroupLR[n].Reverse(verticesAttributeGroupLR[n].uvs).ToArray());
        }

        lastUVoffset = uvOffset;
        lastUVsign = Mathf.Sign(uvOffsetSize);
    }

    //添加所有的 UV
    private void AddRiverAllUV(TrackPoint trackPoint, TrackMaterial trackMaterial, Color32 trackColor, float uvY, VerticesAttribute verticesAttribute)
    {
        //贴图左侧边缘u坐标
        float uLeft = 0;
        //贴图右侧边缘u坐标
        float uRight = 1;

        float[] lens = new float[] { Vector3.Distance(trackPoint.left, trackPoint.leftSegment), 
            Vector3.Distance(trackPoint.leftSegment, trackPoint.rightSegment),
        Vector3.Distance(trackPoint.rightSegment, trackPoint.right)};

        Vector3[] dirs = new Vector3[]{ (trackPoint.leftSegment - trackPoint.left).normalized,
            (trackPoint.rightSegment - trackPoint.leftSegment).normalized,
        (trackPoint.right - trackPoint.rightSegment).normalized };

        float sumLen = lens[0] + lens[1] + lens[2];

        float lensum = 0;

        // Segments are walked right to left, so counts[0] is the right segment, counts[1] the
        // middle and counts[2] the left.
        for (int n = dirs.Length - 1; n >= 0; n--)
        {
            // Each segment is cut into ceil(length / RIVER_MESH_WIDTH) steps; for example, length
            // 2.5 with width 1 gives 3.
            verticesAttribute.counts[2 - n] = Mathf.CeilToInt(lens[n] / trackMaterial.RIVER_MESH_WIDTH);

            Vector3 startPoint;
            Vector3 endPoint;

            if (n == 0)
            {
                startPoint = trackPoint.left;
                endPoint = trackPoint.leftSegment;
            }
            else if (n == 1)
            {
                startPoint = trackPoint.leftSegment;
                endPoint = trackPoint.rightSegment;
            }
            else
            {
                startPoint = trackPoint.rightSegment;
                endPoint = trackPoint.right;
                // Only the right edge itself is added up front. Each segment's loop adds its far
                // end, so shared corners appear once.
                verticesAttribute.vertices.Add(endPoint);
                verticesAttribute.colors.Add(trackColor);
                verticesAttribute.uvs.Add(new Vector2(uLeft, uvY));
            }

            for (int xsum = 0; xsum < verticesAttribute.counts[2 - n]; xsum++)
            {
                Vector3 newpoint = endPoint - dirs[n] * trackMaterial.RIVER_MESH_WIDTH;
                Vector3 resultpoint = xsum == verticesAttribute.counts[2 - n] - 1 ? startPoint : newpoint;
                
                // lensum is the fraction of the full width covered so far, so u goes from 0 at the
                // right edge to about 1 at the left.
                lensum += Vector3.Distance(resultpoint, endPoint) / sumLen;

                verticesAttribute.vertices.Add(resultpoint);
                
                verticesAttribute.colors.Add(trackColor);
                float u00 = Mathf.Lerp(uLeft, uRight, lensum);
                verticesAttribute.uvs.Add(new Vector2(u00, uvY));
                endPoint = resultpoint;
            }
        }

        // The extra right-edge vertex belongs to the right segment's block, so counts[0] is bumped
        // to make the counts sum to the list lengths.
        verticesAttribute.counts[0]++;
    }
}
