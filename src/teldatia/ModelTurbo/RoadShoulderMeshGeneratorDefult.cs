/*
 * Builds one shoulder strip from the material's left or right shoulder list, chosen by what
 * SetRoadShoulderAttribute stored.
 */
using UnityEngine;

public class RoadShoulderMeshGeneratorDefult : RoadShoulderMeshGenerator
{
    bool isLeft;
    Vector3 offset;
    int index;

    public RoadShoulderMeshGeneratorDefult()
        : base(RoadShoulderMeshGeneratorType.Default)
    {
    }

    //生成材质的第 index 个左侧或右侧路肩, 从 offset 开始
    public void SetRoadShoulderAttribute(bool isLeft, Vector3 offset, int index)
    {
        this.isLeft = isLeft;
        this.offset = offset;
        this.index = index;
    }

    public override void GenerateMesh(MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, TrackChunk chunk, TrackChunk lastChunk)
    {
        RoadShoulderTextureAttribute shoulder = isLeft ? trackMaterial.leftRoadShoulder[index] : trackMaterial.rightRoadShoulder[index];
        GenerateStrip(builder, trackPoints, trackMaterial, isLeft, offset, offset + Width(shoulder), false, shoulder);
    }

    //路肩在剖面中的宽度 (x 向外, y 沿法线)
    public static Vector3 Width(RoadShoulderTextureAttribute shoulder)
    {
        // Width along the slope angle in degrees: width 2 at angle 0 gives (2,0,0), at 90 about
        // (0,2,0), rising along the normal.
        return shoulder.shoulderWidth * new Vector3(Mathf.Cos(Mathf.Deg2Rad * shoulder.angle), Mathf.Sin(Mathf.Deg2Rad * shoulder.angle));
    }
}
