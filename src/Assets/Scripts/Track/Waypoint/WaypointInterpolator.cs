/*
 * Base for turning a chunk's sparse waypoints into a dense, evenly stepped list, with shared
 * helpers that sample such a list. Subclasses override Generate and tag themselves with a
 * WaypointInterpolatorType. NormalizeTrackDistance converts absolute distances into 0-to-1
 * fractions on both the source and the generated arrays. The two Interpolate methods blend every
 * waypoint field between neighbours: one finds the segment by projecting a world position onto it,
 * the other by a normalized track distance.
 */
using UnityEngine;

public class WaypointInterpolator {

    public WaypointInterpolatorType type;

    public WaypointInterpolator(WaypointInterpolatorType type)
    {
        this.type = type;
    }

    //用户给出赛道的参数(如:直赛道,长60米,宽15米,墙高-2米)
    //该方法根据给定的长宽影响了waypoints数组的值
    public virtual TrackWaypoint[] Generate(TrackWaypoint[] waypoints, int resolution)
    {
        // The base type produces nothing; only a subclass yields a usable list.
        return null;
    }

    protected static void NormalizeTrackDistance(float distanceAbsolute, TrackWaypoint[] waypoints, TrackWaypoint[] interpolatedWaypoints)
    {
        // Skipped entirely for a zero or negative length, or when either array has fewer than two
        // points; normalized distances are then left untouched.
        if (distanceAbsolute > 0 && interpolatedWaypoints.Length > 1 && waypoints.Length > 1)
        {
            float div = 1f / distanceAbsolute;
            for (int i = interpolatedWaypoints.Length - 1; i >= 0; i--)
            {
                interpolatedWaypoints[i].trackDistanceNormalized = interpolatedWaypoints[i].trackDistanceAbsolute * div;
            }

            for (int i = waypoints.Length - 1; i >= 0; i--)
            {
                waypoints[i].trackDistanceNormalized = waypoints[i].trackDistanceAbsolute * div;
            }

            // Ends are pinned exactly to 0 and 1 (absolute 0 and the full length), so rounding in
            // the multiplication cannot leave the last point short of 1.
            interpolatedWaypoints[0].trackDistanceNormalized = 0;
            interpolatedWaypoints[0].trackDistanceAbsolute = 0;
            interpolatedWaypoints[interpolatedWaypoints.Length - 1].trackDistanceNormalized = 1;
            interpolatedWaypoints[interpolatedWaypoints.Length - 1].trackDistanceAbsolute = distanceAbsolute;

            waypoints[0].trackDistanceNormalized = 0;
            waypoints[0].trackDistanceAbsolute = 0;
            waypoints[waypoints.Length - 1].trackDistanceNormalized = 1;
            waypoints[waypoints.Length - 1].trackDistanceAbsolute = distanceAbsolute;
        }
    }

    public static TrackWaypoint Interpolate(TrackWaypoint[] waypoints, Vector3 pos)
    {
        float lastT;
        return Interpolate(waypoints, pos, out lastT, 0);
    }

    public static TrackWaypoint Interpolate(TrackWaypoint[] waypoints, Vector3 pos, out float lastT, int startAtIndex)
    {
        // Returns a default TrackWaypoint when there are fewer than two points or startAtIndex is
        // at or past the last segment.
        int len = waypoints.Length - 1;
        TrackWaypoint result = new TrackWaypoint();
        lastT = 0f;
        for (int i = startAtIndex; i < len; i++)
        {
            float t = MathUtils.ProjectPointToLineSegmentIgnoringYAndReturnT(waypoints[i].position, waypoints[i + 1].position, pos);
            // Accepts the first segment whose end the position has not passed, or else the last
            // segment. E.g. with points at z = 0, 10, 20 and pos at z = 15, the first segment
            // gives t = 1.5, so the second is used with t = 0.5, landing at z = 15.
            if (t <= 1f || i == len - 1)
            {
                TrackWaypoint w0 = waypoints[i];
                TrackWaypoint w1 = waypoints[i + 1];

                // lastT keeps the unclamped value, so a caller can tell whether the position lies
                // before (below 0) or beyond (above 1) the chosen segment.
                lastT = t;
                t = Mathf.Clamp01(t);

                result.position = MathUtils.Lerp(w0.position, w1.position, t);
                result.rotation = Quaternion.Lerp(w0.rotation, w1.rotation, t);
                result.halfWidth = MathUtils.Lerp(w0.halfWidth, w1.halfWidth, t);
                result.height = MathUtils.Lerp(w0.height, w1.height, t);
                result.leftSegment = MathUtils.Lerp(w0.leftSegment, w1.leftSegment, t);
                result.rightSegment = MathUtils.Lerp(w0.rightSegment, w1.rightSegment, t);
                result.trackDistanceNormalized = MathUtils.Lerp(w0.trackDistanceNormalized, w1.trackDistanceNormalized, t);
                result.trackDistanceAbsolute = MathUtils.Lerp(w0.trackDistanceAbsolute, w1.trackDistanceAbsolute, t);
                result.trackColor = MathUtils.Lerp(w0.trackColor, w1.trackColor, t);
                result.sidewallColor = MathUtils.Lerp(w0.sidewallColor, w1.sidewallColor, t);
                result.dontTrackCamera = (w0.dontTrackCamera || w1.dontTrackCamera);
                break;
            }
        }
        return result;
    }

    public static TrackWaypoint InterpolateFromTrackDistance(TrackWaypoint[] waypoints, float trackDistance)
    {
        int len = waypoints.Length - 1;
        TrackWaypoint result = new TrackWaypoint();
        // Clamping means values below 0 or above 1 return the first or last point of a normalized
        // array.
        trackDistance = Mathf.Clamp01(trackDistance);
        for (int i = 0; i < len; i++)
        {
            // Ranges are inclusive at both ends, so a distance equal to a shared point matches the
            // earlier segment. If no pair brackets the distance, the default waypoint is returned.
            if (trackDistance >= waypoints[i].trackDistanceNormalized && trackDistance <= waypoints[i + 1].trackDistanceNormalized)
            {
                TrackWaypoint w0 = waypoints[i];
                TrackWaypoint w1 = waypoints[i + 1];
                // E.g. neighbours at 0.2 and 0.6 with trackDistance 0.3 give t = 0.25.
                float t = (trackDistance - w0.trackDistanceNormalized) / (w1.trackDistanceNormalized - w0.trackDistanceNormalized);
                result.position = Vector3.Lerp(w0.position, w1.position, t);
                result.rotation = Quaternion.Lerp(w0.rotation, w1.rotation, t);
                result.halfWidth = Mathf.Lerp(w0.halfWidth, w1.halfWidth, t);
                result.height = Mathf.Lerp(w0.height, w1.height, t);
                result.leftSegment = Vector2.Lerp(w0.leftSegment, w1.leftSegment, t);
                result.rightSegment = Vector2.Lerp(w0.rightSegment, w1.rightSegment, t);
                result.trackDistanceNormalized = Mathf.Lerp(w0.trackDistanceNormalized, w1.trackDistanceNormalized, t);
                result.trackDistanceAbsolute = Mathf.Lerp(w0.trackDistanceAbsolute, w1.trackDistanceAbsolute, t);
                result.trackColor = Color32.Lerp(w0.trackColor, w1.trackColor, t);
                result.sidewallColor = Color32.Lerp(w0.sidewallColor, w1.sidewallColor, t);
                result.dontTrackCamera = (w0.dontTrackCamera || w1.dontTrackCamera);
                break;
            }
        }
        return result;
    }

}
