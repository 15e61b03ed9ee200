/*
 * Base class for the scene tests. The constructor resets shared static state and captures
 * Console.Error in errors. Helpers create registered objects, the usual track materials, waypoints
 * and track points. Dispose destroys every registered root and restores the original error writer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's scene is one per process: tests run one at a time and each leaves it empty.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    readonly List<GameObject> roots = new List<GameObject>();
    readonly TextWriter error = Console.Error;
    protected readonly StringWriter errors = new StringWriter();

    /// <summary>
    /// Time values, drawn meshes and gizmo lines are static and would otherwise carry over from the
    /// previous test.
    /// </summary>
    protected SceneTest()
    {
        Console.SetError(errors);
        Application.isPlaying = false;
        Time.time = Time.realtimeSinceStartup = 0;
        Graphics.drawnMeshes.Clear();
        Gizmos.lines.Clear();
    }

    protected GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        roots.Add(go);
        return go;
    }

    /// <summary>
    /// For objects created by the code under test, such as generator chunks, so that Dispose still
    /// destroys them.
    /// </summary>
    protected T Keep<T>(T component) where T : Component
    {
        roots.Add(component.gameObject);
        return component;
    }

    /// <summary>
    /// The child is not added to roots. It goes away when its registered parent is destroyed.
    /// </summary>
    protected static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    // A TrackMaterialFactory with a Default TrackMaterial and a River TrackMaterialWater, as the game's scene has.
    protected TrackMaterialFactory Materials()
    {
        TrackMaterialFactory factory = Root("TrackMaterialFactory").AddComponent<TrackMaterialFactory>();
        TrackMaterial road = Child<TrackMaterial>(factory.gameObject, "Default");
        TrackMaterialWater water = Child<TrackMaterialWater>(factory.gameObject, "River");
        water.type = TrackMaterialType.River;
        // Both materials share one Material instance.
        road.material = water.material = new Material();
        // Empty shoulder arrays give meshes with no shoulder strips unless a test assigns some.
        road.leftRoadShoulder = road.rightRoadShoulder = water.leftRoadShoulder = water.rightRoadShoulder = new RoadShoulderTextureAttribute[0];
        return factory;
    }

    /// <summary>
    /// Writes data to text and reads it into a fresh instance, so only what Serialize both writes
    /// and reads survives the trip.
    /// </summary>
    protected static T RoundTrip<T>(T data) where T : IDataSerializable, new()
    {
        DataSerializer writer = new DataSerializer();
        data.Serialize(writer);
        T copy = new T();
        copy.Serialize(new DataSerializer(writer.ToString()));
        return copy;
    }

    protected static TrackWaypoint Waypoint(float x, float z, float halfWidth, float yaw = 0)
    {
        // A one-metre straight chunk supplies a waypoint with default fields, which are then
        // overwritten.
        TrackWaypoint waypoint = TrackChunk.GetStraightChunk(1, null).waypoints[0];
        waypoint.position = new Vector3(x, 0, z);
        // yaw is in degrees about the vertical axis.
        waypoint.rotation = Quaternion.Euler(new Vector3(0, yaw, 0));
        waypoint.halfWidth = halfWidth;
        return waypoint;
    }

    protected static TrackPoint[] Points(TrackChunk chunk)
    {
        // Waypoints are interpolated every 8 m before the default point generator turns them into
        // track points.
        chunk.Init(8);
        return TrackPointGeneratorFactory.GetGenerator(TrackPointGeneratorType.Default).GeneratePoints(chunk.interpolatedWaypoints);
    }

    public void Dispose()
    {
        foreach (GameObject go in roots) UnityEngine.Object.DestroyImmediate(go);
        // Restoring the saved writer keeps later output out of this test's buffer.
        Console.SetError(error);
    }
}
