/*
 * Builds a wall on each side from the material's wall texture settings, starting at the offsets
 * set through Offset.
 */
using UnityEngine;

//路肩之外的墙, 高度为路径点的墙高
public class SidewallMeshGenerator
{
    Vector3 offsetLeft;
    Vector3 offsetRight;

    public void Offset(Vector3 left, Vector3 right)
    {
        offsetLeft = left;
        offsetRight = right;
    }

    public void GenerateMesh(MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, TrackChunk chunk, TrackChunk lastChunk)
    {
        RoadShoulderTextureAttribute texture = new RoadShoulderTextureAttribute();
        texture.textureRect = trackMaterial.WallTextureRect;
        texture.textureLen = trackMaterial.WallTextureLen;
        // Inner and outer profile points coincide, so each wall is a band rising along the normal
        // by that point's height.
        RoadShoulderMeshGenerator.GenerateStrip(builder, trackPoints, trackMaterial, true, offsetLeft, offsetLeft, true, texture);
        RoadShoulderMeshGenerator.GenerateStrip(builder, trackPoints, trackMaterial, false, offsetRight, offsetRight, true, texture);
    }
}
