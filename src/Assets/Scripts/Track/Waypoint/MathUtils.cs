/*
 * Math helpers for waypoints: a projection onto a segment in the horizontal plane, and linear
 * blends whose float and vector forms leave t unclamped, while the Color32 form uses Color32.Lerp.
 */
using UnityEngine;

public class MathUtils
{
    //点在线段上的投影位置 (0 = a, 1 = b), 忽略高度
    public static float ProjectPointToLineSegmentIgnoringYAndReturnT(Vector3 a, Vector3 b, Vector3 point)
    {
        float dx = b.x - a.x;
        float dz = b.z - a.z;
        float length2 = dx * dx + dz * dz;
        // A segment whose ends share x and z would divide by zero, so it returns 0.
        if (length2 <= 0) return 0;
        // For example, a=(0,0,0), b=(10,5,0) and point (5,9,3) give dx=10, dz=0, length2=100, and
        // 50/100 = 0.5.
        return ((point.x - a.x) * dx + (point.z - a.z) * dz) / length2;
    }

    public static float Lerp(float a, float b, float t)
    {
        return a + (b - a) * t;
    }

    public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
    {
        return a + (b - a) * t;
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return a + (b - a) * t;
    }

    public static Color32 Lerp(Color32 a, Color32 b, float t)
    {
        return Color32.Lerp(a, b, t);
    }
}
