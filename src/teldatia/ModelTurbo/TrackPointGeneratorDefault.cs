/// <summary>
/// Copies each waypoint into a new TrackPoint at the same index, field by field, doubling halfWidth
/// into width (1.5 becomes 3). GeneratePoints only forwards to the static method, and an empty
/// waypoint array gives an empty result.
/// </summary>
public class TrackPointGeneratorDefault : TrackPointGenerator
{
    public override TrackPoint[] GeneratePoints(TrackWaypoint[] waypoints)
    {
        return GeneratePointsDefault(waypoints);
    }

    public static TrackPoint[] GeneratePointsDefault(TrackWaypoint[] waypoints)
    {
        TrackPoint[] points = new TrackPoint[waypoints.Length];
        for (int i = 0; i < waypoints.Length; i++)
        {
            TrackWaypoint waypoint = waypoints[i];
            points[i] = new TrackPoint
            {
                position = waypoint.position,
                left = waypoint.positionLeft,
                right = waypoint.positionRight,
                leftSegment = waypoint.positionSegmentLeft,
                rightSegment = waypoint.positionSegmentRight,
                normal = waypoint.normal,
                trackColor = waypoint.trackColor,
                sidewallColor = waypoint.sidewallColor,
                width = waypoint.halfWidth * 2,
                height = waypoint.height
            };
        }
        return points;
    }
}
