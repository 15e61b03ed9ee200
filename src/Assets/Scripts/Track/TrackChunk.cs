/*
 * Holds one stretch of track: its world placement, authored waypoints in chunk-local space, and
 * the generators that turn them into meshes. InitPosition attaches the chunk after the previous
 * one, and MatchLastChunkLastWaypoint copies the previous end's width and profile into the first
 * waypoint. Init builds interpolatedWaypoints, which LastWaypoint and mesh building read. Eight
 * fields round-trip through Serialize; the derived points, the shoulder and sidewall generators,
 * segment, id and debugInfo do not.
 */
using UnityEngine;

public class TrackChunk : IDataSerializable
{
    [DataSerializable]
    public Vector3 position;
    [DataSerializable]
    public Quaternion rotation = Quaternion.identity;
    [DataSerializable]
    public TrackChunkStartPosition startPosition = new TrackChunkStartPosition();
    [DataSerializable(factory = typeof(DefaultDataSerializableFactory<TrackWaypoint>))]
    public TrackWaypoint[] waypoints = new TrackWaypoint[0];
    /// <summary>
    /// Built by Init from waypoints and never serialized.
    /// </summary>
    public TrackWaypoint[] interpolatedWaypoints = new TrackWaypoint[0];
    [DataSerializable]
    public TrackMaterialType trackType;
    [DataSerializable]
    public WaypointInterpolatorType interpolatorType;
    [DataSerializable(factory = typeof(WaypointModifierFactory))]
    public WaypointModifier[] waypointModifiers = new WaypointModifier[0];
    [DataSerializable]
    public TrackMeshGenerator trackMeshGenerator = new TrackMeshGeneratorDefault();

    /// <summary>
    /// Not serialized, so a loaded chunk keeps these defaults: the default shoulder generator, one
    /// sidewall generator and no extra sidewall.
    /// </summary>
    public RoadShoulderMeshGenerator roadShoulderMeshGenerator = new RoadShoulderMeshGeneratorDefult();
    public SidewallMeshGenerator sidewallMeshGenerator = new SidewallMeshGenerator();
    public SidewallMeshGenerator extraSidewallMeshGenerator;

    public Segment segment;
    public int id;
    public TrackChunkDebugInfo debugInfo = new TrackChunkDebugInfo();

    //直赛道 (默认: 宽15米, 墙高-2米)
    public static TrackChunk GetStraightChunk(float length, TrackChunk reference)
    {
        TrackChunk chunk = new TrackChunk();
        chunk.interpolatorType = WaypointInterpolatorType.直线;

        TrackWaypoint waypoint = new TrackWaypoint();
        if (reference != null)
        {
            chunk.trackType = reference.trackType;
            // A struct copy of the reference's last interpolated point, so the new chunk inherits
            // its width, wall height, profile and colors; the reference must already have been
            // through Init.
            waypoint = reference.LastWaypoint();
        }
        else
        {
            waypoint.halfWidth = 7.5f;
            waypoint.height = -2f;
            waypoint.leftSegment = waypoint.rightSegment = new Vector2(2f, 0f);
            waypoint.trackColor = waypoint.sidewallColor = Color.white;
        }

        // Both ends are reset to the chunk-local origin with identity rotation, so a length of 32
        // gives ends at (0,0,0) and (0,0,32); InitPosition then places the chunk.
        waypoint.rotation = Quaternion.identity;
        waypoint.position = Vector3.zero;
        TrackWaypoint end = waypoint;
        end.position = Vector3.forward * length;
        chunk.waypoints = new TrackWaypoint[] { waypoint, end };
        return chunk;
    }

    //接在上一个赛段的最后一个路径点之后
    public void InitPosition(TrackChunk lastChunk, Vector3 defaultPosition, Quaternion defaultRotation)
    {
        // The first chunk of a track has no predecessor and takes the given placement.
        if (lastChunk == null)
        {
            position = defaultPosition;
            rotation = defaultRotation;
            return;
        }

        TrackWaypoint lastWaypoint = lastChunk.LastWaypoint();
        // Transform changes only this local copy; lastChunk keeps its own waypoint unchanged.
        lastWaypoint.Transform(lastChunk.position, lastChunk.rotation);
        position = lastWaypoint.position;
        // Up is forced to world up, so any roll at the previous end is dropped. For example, a
        // previous chunk at the origin ending at (0,0,32) facing +z puts this chunk at (0,0,32)
        // facing +z.
        rotation = Quaternion.LookRotation(lastWaypoint.forward, Vector3.up);
    }

    public void MatchLastChunkLastWaypoint(TrackChunk lastChunk)
    {
        if (lastChunk == null || waypoints.Length == 0) return;

        TrackWaypoint lastWaypoint = lastChunk.LastWaypoint();
        // Copies only the width, wall height and the two profile segments, in place into
        // waypoints[0]; colors, position and rotation stay. This reaches the mesh only if called
        // before Init.
        waypoints[0].halfWidth = lastWaypoint.halfWidth;
        waypoints[0].height = lastWaypoint.height;
        waypoints[0].leftSegment = lastWaypoint.leftSegment;
        waypoints[0].rightSegment = lastWaypoint.rightSegment;
    }

    public void Init(int resolution)
    {
        // The interpolator may write back into waypoints, as the lineal one does with start
        // indices and distances; the modifiers then run in array order on the whole chunk.
        interpolatedWaypoints = WaypointInterpolatorFactory.GetInterpolator(interpolatorType).Generate(waypoints, resolution);
        foreach (WaypointModifier modifier in waypointModifiers)
            modifier.Modify(this);
    }

    public TrackWaypoint LastWaypoint()
    {
        // Throws IndexOutOfRangeException when interpolatedWaypoints is empty, as on a chunk that
        // Init has not run on.
        return interpolatedWaypoints[interpolatedWaypoints.Length - 1];
    }

    public void Serialize(DataSerializer dataSerializer)
    {
        // The same method both loads and saves; a field missing from the JSON keeps its
        // initializer, such as the TrackMeshGeneratorDefault.
        dataSerializer.Serialize("position", ref position);
        dataSerializer.Serialize("rotation", ref rotation);
        dataSerializer.Serialize<TrackChunkStartPosition>("startPosition", ref startPosition, DefaultDataSerializableFactory<TrackChunkStartPosition>.Instance);
        dataSerializer.Serialize<TrackWaypoint>("waypoints", ref waypoints, DefaultDataSerializableFactory<TrackWaypoint>.Instance);
        dataSerializer.Serialize("trackType", ref trackType);
        dataSerializer.Serialize("interpolatorType", ref interpolatorType);
        dataSerializer.Serialize<WaypointModifier>("waypointModifiers", ref waypointModifiers, WaypointModifierFactory.Instance);
        dataSerializer.Serialize<TrackMeshGenerator>("trackMeshGenerator", ref trackMeshGenerator, TrackMeshGeneratorFactory.Instance);
    }
}
