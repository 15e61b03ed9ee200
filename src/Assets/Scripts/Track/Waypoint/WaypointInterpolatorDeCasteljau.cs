/*
 * Evaluates a cubic curve between two track waypoints by nested lerps, with inner control points
 * set along each waypoint's forward so the path leaves and enters along those directions.
 */
using UnityEngine;

public class WaypointInterpolatorDeCasteljau : WaypointInterpolatorLineal
{
    public WaypointInterpolatorDeCasteljau() : base(WaypointInterpolatorType.贝塞尔曲线)
    {
    }

    //三次贝塞尔曲线, 控制点沿两个路径点的方向, 用 De Casteljau 算法求值
    protected override Vector3 GetPosition(TrackWaypoint w0, TrackWaypoint w1, float t)
    {
        // A 30-unit gap between the waypoints puts each control point 10 times its forward away
        // from its waypoint.
        float control = (w1.position - w0.position).magnitude / 3f;
        Vector3 p1 = w0.position + w0.forward * control;
        Vector3 p2 = w1.position - w1.forward * control;
        Vector3 a = MathUtils.Lerp(w0.position, p1, t);
        Vector3 b = MathUtils.Lerp(p1, p2, t);
        Vector3 c = MathUtils.Lerp(p2, w1.position, t);
        return MathUtils.Lerp(MathUtils.Lerp(a, b, t), MathUtils.Lerp(b, c, t), t);
    }
}
