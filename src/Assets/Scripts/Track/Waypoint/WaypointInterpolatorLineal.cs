/*
 * Turns a chunk's input waypoints into evenly spaced samples along straight lines between
 * consecutive waypoints, blending each attribute along the way. The protected constructor and the
 * virtual GetPosition let a subclass bend the path while reusing the sampling, orientation and
 * distance bookkeeping.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaypointInterpolatorLineal : WaypointInterpolator
{
    public WaypointInterpolatorLineal() : this(WaypointInterpolatorType.直线)
    {
    }

    protected WaypointInterpolatorLineal(WaypointInterpolatorType type) : base(type)
    {
    }

    //两个路径点之间 t 处的位置
    protected virtual Vector3 GetPosition(TrackWaypoint w0, TrackWaypoint w1, float t)
    {
        return MathUtils.Lerp(w0.position, w1.position, t);
    }

    //每隔 resolution 米生成一个点, 宽度、高度、分段和颜色逐点混合
    public override TrackWaypoint[] Generate(TrackWaypoint[] waypoints, int resolution)
    {
        List<TrackWaypoint> result = new List<TrackWaypoint>();
        float trackDistance = 0;

        for (int i = 0; i < waypoints.Length - 1; i++)
        {
            TrackWaypoint w0 = waypoints[i];
            TrackWaypoint w1 = waypoints[i + 1];
            // Samples per stretch: a 32 m stretch at resolution 4 gives ceil(8) = 8, and 30 m
            // gives ceil(7.5) = 8, so straight-line spacing stays at or under resolution metres.
            int wps = Mathf.CeilToInt((w1.position - w0.position).magnitude / resolution);
            // Only the last stretch adds a sample at t = 1; earlier stretches stop short because
            // the next stretch's t = 0 sample is the same spot, so shared waypoints are not
            // doubled.
            int count = i == waypoints.Length - 2 ? wps + 1 : wps;
            // Writes into the caller's array itself, recording where this source waypoint's
            // samples start.
            waypoints[i].interpolatedStartAt = result.Count;

            for (int j = 0; j < count; j++)
            {
                float t = (float)j / wps;
                TrackWaypoint point = w0;
                point.position = GetPosition(w0, w1, t);
                // Faces a point slightly further along. MathUtils.Lerp is unclamped, so at t = 1
                // the look-ahead still lands past w1 and yields a direction. Up blends the two
                // waypoints' up vectors, which carries roll.
                point.rotation = Quaternion.LookRotation(GetPosition(w0, w1, t + 0.01f) - point.position, Quaternion.Lerp(w0.rotation, w1.rotation, t) * Vector3.up);
                point.halfWidth = Mathf.Lerp(w0.halfWidth, w1.halfWidth, t);
                point.height = Mathf.Lerp(w0.height, w1.height, t);
                point.leftSegment = Vector2.Lerp(w0.leftSegment, w1.leftSegment, t);
                point.rightSegment = Vector2.Lerp(w0.rightSegment, w1.rightSegment, t);
                point.trackColor = Color32.Lerp(w0.trackColor, w1.trackColor, t);
                point.sidewallColor = Color32.Lerp(w0.sidewallColor, w1.sidewallColor, t);
                // The flag covers the whole stretch if either end sets it.
                point.dontTrackCamera = w0.dontTrackCamera || w1.dontTrackCamera;
                // Distance sums straight gaps between consecutive samples across all stretches, so
                // the first sample is at 0 and the 32 m example ends at 32.
                if (result.Count > 0)
                    trackDistance += (point.position - result[result.Count - 1].position).magnitude;
                point.trackDistanceAbsolute = trackDistance;
                if (j == 0)
                    waypoints[i].trackDistanceAbsolute = trackDistance;
                result.Add(point);
            }
        }

        TrackWaypoint[] points = result.ToArray();
        // Fewer than two input waypoints produce no samples and an empty array, and the
        // normalizing step is skipped.
        if (points.Length > 0)
        {
            NormalizeTrackDistance(trackDistance, waypoints, points);
            // The end samples are replaced by the input waypoints themselves, so a chunk begins
            // and ends on exactly the authored values, such as the end rotation that the next
            // chunk's InitPosition reads.
            points[0] = waypoints[0];
            points[points.Length - 1] = waypoints[waypoints.Length - 1];
        }
        return points;
    }
}
