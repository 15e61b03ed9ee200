/// <summary>
/// Base for strategies that turn a track's waypoints into an array of track points.
/// </summary>
public abstract class TrackPointGenerator
{
    public abstract TrackPoint[] GeneratePoints(TrackWaypoint[] waypoints);
}
