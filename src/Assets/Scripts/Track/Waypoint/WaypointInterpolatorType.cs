/// <summary>
/// Interpolation kinds for TrackChunk.interpolatorType; they are saved as integers, so the order of
/// the members matters.
/// </summary>
public enum WaypointInterpolatorType
{
    三次插值样条曲线,
    直线,
    贝塞尔曲线
}
