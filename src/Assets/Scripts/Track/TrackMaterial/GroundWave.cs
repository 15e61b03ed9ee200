/*
 * Animates a track chunk's ground mesh as a moving wave. On a repeating timer it rebuilds every
 * vertex from the heights cached in Awake. It then raises each row in front of the main camera by
 * the sum of two WaveCurve curves, sampled at positions driven by time and the vertex UVs. The
 * mesh is read as one row of vertices per interpolated waypoint of the parent TrackChunkBehavior.
 * Unity's visibility callbacks switch the animation on and off, and SetMainCamera must supply the
 * camera before the first visible update, because the in-view test uses it.
 */
using System;
using UnityEngine;


public class GroundWave : MonoBehaviour
{

    /// <summary>
    /// Set by OnBecameVisible and OnBecameInvisible; while false the timer callback returns at once
    /// and the mesh keeps its last shape.
    /// </summary>
    public bool Enabled;
    private Transform self;
    private Mesh mesh;
    private Vector3[] baseHeight;
    private Vector2[] uv;
    private Vector3[] vertices;
    private Vector3 vertex;
    private Color[] colors;

    private WaveCurve waveCurve;

    private bool isOpen;
    private int verticlesCountInRow;
    private TrackChunkBehavior trackChunk;
    private Camera mainCamera;

    private float wave1Time;
    private float waveHTime;

    private int waypointsLength;

    private float wavetime;

    private void Awake()
    {
        self = transform;
        waveCurve = FindObjectOfType<WaveCurve>();
        mesh = GetComponent<MeshFilter>().mesh;
        // Original vertex positions; every update starts from a copy of these, so wave offsets
        // never build up across updates.
        baseHeight = mesh.vertices;
        vertices = new Vector3[baseHeight.Length];
        uv = mesh.uv;

        if (waveCurve && waveCurve.IfVc)
        {
            colors = mesh.colors;
        }

        if (SystemInfo.systemMemorySize < 600)
        {
            this.isOpen = false;
        }
        else
        {
            this.isOpen = true;
        }

        // The parent must carry a TrackChunkBehavior whose chunk is already interpolated. Row
        // width is the vertex count divided by the waypoint count, e.g. 90 vertices over 9
        // waypoints gives 10 per row.
        trackChunk = transform.parent.GetComponent<TrackChunkBehavior>();
        waypointsLength = trackChunk.chunk.interpolatedWaypoints.Length;
        verticlesCountInRow = vertices.Length / waypointsLength;

        if (waveCurve)
        {
            // The time of each curve's last key serves as its period: sample positions are wrapped
            // modulo it, so the wave repeats instead of holding the curve's end value.
            wave1Time = waveCurve.Curve1.keys[waveCurve.Curve1.keys.Length - 1].time;
            waveHTime = waveCurve.Curve_H.keys[waveCurve.Curve_H.keys.Length - 1].time;
        }
        // Runs every 0.03 seconds, about 33 times a second, separate from the frame loop.
        InvokeRepeating("UpdateCurve", 0, 0.03f);
    }


    public void SetMainCamera(Camera mainCamera)
    {
        this.mainCamera = mainCamera;
    }

    private void UpdateCurve()
    {
        if (!Enabled) return;
        wavetime = Time.time;
        if (waveCurve)
        {
            Array.Copy(baseHeight, vertices, baseHeight.Length);

            // The first and last rows are never displaced, so the chunk's ends keep their base
            // heights.
            for (int i = 1; i < waypointsLength - 1; i++)
            {
                var rowIndex = i * verticlesCountInRow;
                // Visibility is tested once per row, using the row's first vertex.
                if (!CheckPointInCamera(self.position + baseHeight[rowIndex])) continue;
                for (int j = 0; j < verticlesCountInRow; j++)
                {
                    // The lift is Height times the sum of two samples: Curve1 along v (scaled by
                    // L, moving at speed_H) and Curve_H along u + v (scaled by W, moving at
                    // speed_W).
                    vertices[rowIndex + j].y += waveCurve.Height * (waveCurve.Curve1.Evaluate((wavetime * waveCurve.speed_H + uv[rowIndex + j].y * waveCurve.L) % wave1Time)
                                                        + waveCurve.Curve_H.Evaluate(((uv[rowIndex + j].x + uv[rowIndex + j].y) * waveCurve.W + wavetime * waveCurve.speed_W) % waveHTime));
                }
            }

            mesh.vertices = vertices;
        }

    }

    private void CalcVerticle(out int start, out int end)
    {
        start = end = -1;

        for (int i = 0; i < baseHeight.Length; i += verticlesCountInRow)
        {
            if (CheckPointInCamera(transform.position + baseHeight[i]))
            {
                if (start == -1)
                {
                    start = i;
                    break;
                }
            }
        }

        for (int i = baseHeight.Length - 1; i >= 0; i -= verticlesCountInRow)
        {
            if (CheckPointInCamera(transform.position + baseHeight[i]))
            {
                end = i;
                break;
            }
        }

        if (end != -1)
            end = end + verticlesCountInRow;

        start = Mathf.Max(start, verticlesCountInRow);

        end = Mathf.Min(end, vertices.Length - 2 * verticlesCountInRow - 1);

    }

    private bool CheckPointInCamera(Vector3 position)
    {
        Vector3 screenPoint = mainCamera.WorldToScreenPoint(position);
        // Only depth is checked: the point must be in front of the camera and no farther than the
        // far clip plane. Points off the sides of the screen still count as in view.
        return screenPoint.z >= 0 && screenPoint.z <= mainCamera.farClipPlane;
    }

    private void OnBecameVisible()
    {
        this.Enabled = true;
    }

    private void OnBecameInvisible()
    {
        this.Enabled = false;
    }

}
