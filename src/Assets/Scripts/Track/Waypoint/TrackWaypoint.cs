/*
 * Describes one cross-section of track: its position and rotation in chunk space, half-width, wall
 * height, edge profile and colors, which DataSerializer handles by name. Its direction and edge
 * properties are all derived from rotation, so they follow any pitch or roll. Because it is a
 * struct, every assignment copies it, and changing a copy never changes the array it came from.
 */
using UnityEngine;

public struct TrackWaypoint : IDataSerializable
{
    [DataSerializable]
    public Vector3 position;
    [DataSerializable]
    public Quaternion rotation;
    [DataSerializable]
    public float halfWidth;
    //墙高
    [DataSerializable]
    public float height;
    //赛道三段剖面: x 从边缘向内, y 沿法线
    [DataSerializable]
    public Vector2 leftSegment;
    [DataSerializable]
    public Vector2 rightSegment;
    [DataSerializable]
    public Color32 trackColor;
    [DataSerializable]
    public Color32 sidewallColor;
    [DataSerializable]
    public bool dontTrackCamera;

    /// <summary>
    /// Not serialized. WaypointInterpolatorLineal.Generate writes trackDistanceAbsolute, the summed
    /// length from the chunk start, and interpolatedStartAt, the index of a source waypoint's first
    /// sample.
    /// </summary>
    public float trackDistanceNormalized;
    public float trackDistanceAbsolute;
    public int interpolatedStartAt;

    public Vector3 forward { get { return rotation * Vector3.forward; } }
    public Vector3 tangent { get { return rotation * Vector3.right; } }
    public Vector3 normal { get { return rotation * Vector3.up; } }

    /// <summary>
    /// Each edge lies halfWidth along the local right axis; at identity, with position zero and
    /// halfWidth 7.5, the edges are (-7.5,0,0) and (7.5,0,0).
    /// </summary>
    public Vector3 positionLeft { get { return position - tangent * halfWidth; } }
    public Vector3 positionRight { get { return position + tangent * halfWidth; } }
    /// <summary>
    /// The inner points step x inward from each edge and y along the normal; with segments (2,0)
    /// they are at ±5.5 on x. positionMiddle is their average, which moves off position when the
    /// two segments differ.
    /// </summary>
    public Vector3 positionSegmentLeft { get { return positionLeft + tangent * leftSegment.x + normal * leftSegment.y; } }
    public Vector3 positionSegmentRight { get { return positionRight - tangent * rightSegment.x + normal * rightSegment.y; } }
    public Vector3 positionMiddle { get { return (positionSegmentLeft + positionSegmentRight) * 0.5f; } }

    //变换到父空间
    public void Transform(Vector3 pos, Quaternion rot)
    {
        // Position is rotated and then offset, and rotation is composed with rot on the left; a
        // point at (0,0,32) in a chunk at (0,0,10) with identity rotation comes out at (0,0,42).
        position = pos + rot * position;
        rotation = rot * rotation;
    }

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("position", ref position);
        dataSerializer.Serialize("rotation", ref rotation);
        dataSerializer.Serialize("halfWidth", ref halfWidth);
        dataSerializer.Serialize("height", ref height);
        dataSerializer.Serialize("leftSegment", ref leftSegment);
        dataSerializer.Serialize("rightSegment", ref rightSegment);
        dataSerializer.Serialize("trackColor", ref trackColor);
        dataSerializer.Serialize("sidewallColor", ref sidewallColor);
        dataSerializer.Serialize("dontTrackCamera", ref dontTrackCamera);
    }
}
