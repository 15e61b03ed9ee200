/*
 * Per-point data mesh generators read: centre, edges, normal, colors, full width and wall height.
 */
using UnityEngine;

//网格生成用的赛道点
public class TrackPoint
{
    public Vector3 position;
    public Vector3 left;
    public Vector3 right;
    public Vector3 leftSegment;
    public Vector3 rightSegment;
    public Vector3 normal;
    public Color32 trackColor;
    public Color32 sidewallColor;
    public float width;
    public float height;
}
