/*
 * Interpolates waypoints along cubic Hermite curves. For each pair of neighbours it traces the
 * left and right track edges, using the waypoints' forward directions as tangents. It places
 * points at about resolution-unit spacing along the centre line between the edges. Each point's
 * rotation comes from the direction to the next centre and the edge-to-edge direction. Width,
 * height and segment offsets change linearly, colours blend, and distances build up from the real
 * step lengths before being normalized. The source waypoints also receive their absolute distance
 * and the index of their first generated point.
 */
using UnityEngine;

public class WaypointInterpolatorCubicHermitSpline : WaypointInterpolator
{

    public WaypointInterpolatorCubicHermitSpline() : base(WaypointInterpolatorType.三次插值样条曲线)
    {
    }
    /// <summary>
    /// 用户给出赛道的参数(如:直赛道,长60米,宽15米,墙高-2米)
    /// 该方法根据给定的长宽影响了waypoints数组的值
    /// </summary>
    public override TrackWaypoint[] Generate(TrackWaypoint[] waypoints, int resolution)
    {
        float fres = resolution;

        // The first pass only counts points, so the result array is allocated once.
        int totalWaypoints = 0;

        for (int i = 0; i < waypoints.Length - 1; i++)
        {
            float distance = (waypoints[i + 1].position - waypoints[i].position).magnitude;
            // Points per pair are the distance divided by resolution, rounded up, plus one on the
            // last pair for the end point. E.g. pairs 20 and 16 long at resolution 8 give 3 and 2
            // + 1, 6 in total.
            int wps = Mathf.CeilToInt(distance / fres);
            if (i == waypoints.Length - 2)
                wps += 1;
            totalWaypoints += wps;
        }

        TrackWaypoint[] result = new TrackWaypoint[totalWaypoints];
        int currIndex = 0;
        float trackDistance = 0;

        for (int i = 0; i < waypoints.Length - 1; i++)
        {
            TrackWaypoint w0 = waypoints[i];
            Vector3 t0 = w0.tangent;
            Vector3 f0 = w0.forward;
            // p0/p3 are w0's edges, offset by halfWidth along its tangent, and p6/p9 are w1's;
            // both edge curves share the same end tangents.
            Vector3 p0 = w0.position - t0 * w0.halfWidth;
            Vector3 p3 = w0.position + t0 * w0.halfWidth;

            TrackWaypoint w1 = waypoints[i + 1];
            Vector3 t1 = w1.tangent;
            Vector3 f1 = w1.forward;
            Vector3 p6 = w1.position - t1 * w1.halfWidth;
            Vector3 p9 = w1.position + t1 * w1.halfWidth;

            var pos = w1.position - w0.position;

            float distance = pos.magnitude;
            int wps = Mathf.CeilToInt(distance / fres);
            float counter = 0;
            float inv = 1f / wps;

            float t = 1f / wps;
            Vector3 position = w0.position;
            // Tangents are scaled by the chord length, so the curve's bend scales with the gap
            // between waypoints.
            Vector3 m0 = f0 * distance;
            Vector3 m1 = f1 * distance;

            float w0halfWidth = w0.halfWidth;
            float w0height = w0.height;
            Vector2 w0leftSegment = w0.leftSegment;
            Vector2 w0rightSegment = w0.rightSegment;

            float deltaHalfWidth = inv * (w1.halfWidth - w0.halfWidth);
            float deltaHeight = inv * (w1.height - w0.height);
            Vector2 deltaLeftSegment = inv * (w1.leftSegment - w0.leftSegment);
            Vector2 deltaRightSegment = inv * (w1.rightSegment - w0.rightSegment);

            // Records where each source waypoint sits along the track; the last source waypoint
            // gets its distance from NormalizeTrackDistance instead.
            waypoints[i].trackDistanceAbsolute = trackDistance;
            // The increment comes after inv and t are fixed, so the last pair takes one extra step
            // of the same size. Point k sits at the centre for parameter k/wps, so the extra point
            // lands on w1.
            if (i == waypoints.Length - 2)
                wps++;
            waypoints[i].interpolatedStartAt = currIndex;//记录这一赛段所包含数组是从哪一个数组开始的

            // Each iteration stores the current position, then advances it to the centre at the
            // next parameter. That next centre also gives this point's forward direction and step
            // length.
            for (int j = wps - 1; j >= 0; j--)
            {
                var counterPlus = counter + t;
                var x3 = counterPlus * counterPlus * counterPlus;
                var x2 = counterPlus * counterPlus;

                var l0 = (((2 * x3) - (3 * x2) + 1) * p0) + ((x3 - (2 * x2) + counterPlus) * m0) + ((-2 * x3 + 3 * x2) * p6) + ((x3 - x2) * m1);
                var l3 = (((2 * x3) - (3 * x2) + 1) * p3) + ((x3 - (2 * x2) + counterPlus) * m0) + ((-2 * x3 + 3 * x2) * p9) + ((x3 - x2) * m1);
                var lold = (l0 + ((l3 - l0) * 0.5f)); 
                var forward = lold - position;
                var distance2 = forward.magnitude;
                forward /= distance2;
                // right runs from the left edge to the right edge; together with forward it fixes
                // up, so the rotation follows banking between the edges.
                var right = (l3 - l0).normalized;
                var up = Vector3.Cross(forward, right);
                var rotation = Quaternion.LookRotation(forward, up);

                result[currIndex].position = position;
                result[currIndex].rotation = rotation;
                result[currIndex].halfWidth = w0halfWidth;
                result[currIndex].height = w0height;
                result[currIndex].leftSegment = w0leftSegment;
                result[currIndex].rightSegment = w0rightSegment;
                result[currIndex].trackDistanceAbsolute = trackDistance;
                // Colours blend by the parameter at the point itself, while width, height and
                // segments advance by constant per-step increments.
                result[currIndex].trackColor = Color32.Lerp(w0.trackColor, w1.trackColor, counter);
                result[currIndex].sidewallColor = Color32.Lerp(w0.sidewallColor, w1.sidewallColor, counter);
                result[currIndex].dontTrackCamera = (w0.dontTrackCamera || w1.dontTrackCamera);
                currIndex++;

                counter += t;
                w0halfWidth += deltaHalfWidth;
                w0height += deltaHeight;
                w0leftSegment += deltaLeftSegment;
                w0rightSegment += deltaRightSegment;
                position = lold;
                trackDistance += distance2;
            }
        }

        // Normalization runs before the ends are overwritten, so the copied first and last source
        // waypoints already carry distances 0 and the full length.
        if (totalWaypoints > 0)
            NormalizeTrackDistance(result[totalWaypoints - 1].trackDistanceAbsolute, waypoints, result);

        if (result.Length > 0)
        {
            // The ends are replaced by the source waypoints, so the list starts and ends exactly
            // on their positions, rotations and other fields.
            result[0] = waypoints[0];
            result[result.Length - 1] = waypoints[waypoints.Length - 1];
        }

        return result;
    }

}
