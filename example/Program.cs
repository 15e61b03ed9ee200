/*
 * Runs the track generator in a plain console process. It loads segments from a JSON level file
 * and builds the scene objects that the runtime scripts look up: materials, wave curves, a camera
 * and the generator. It then prints one line per generated chunk and, if a water chunk appeared,
 * animates a ground wave on it. Generation starts with a straight chunk and then asks for each
 * next chunk. It stops at the sixth chunk or later once water has been seen, or at the thirtieth
 * chunk in any case.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// The start: plays the Unity host and the scene for the runtime scripts.
public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument names the level file; with no arguments, level.json next to the
        // executable is used.
        string path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "level.json");
        Segment[] segments = null;
        // Reading fills segments through the ref; if the file has no segments entry, the array
        // stays null and the generator gets null.
        new DataSerializer(File.ReadAllText(path)).Serialize("segments", ref segments, SegmentFactory.Instance);
        Application.isPlaying = true;

        // The scene, as its prefabs hold it: track materials, wave curves, a camera and the generator.
        GameObject materials = new GameObject("TrackMaterialFactory");
        materials.AddComponent<TrackMaterialFactory>();
        TrackMaterial road = AddMaterial<TrackMaterial>(materials, TrackMaterialType.Default);
        // Only the default road gets one shoulder per side; AddMaterial gave both materials empty
        // shoulder arrays, so the river keeps none.
        road.leftRoadShoulder = road.rightRoadShoulder = new[] { new RoadShoulderTextureAttribute { textureRect = new Rect(0, 400f, 128f, 64f), shoulderWidth = 1.5f, angle = 20 } };
        AddMaterial<TrackMaterialWater>(materials, TrackMaterialType.River);

        WaveCurve waveCurve = new GameObject("WaveCurve").AddComponent<WaveCurve>();
        waveCurve.Curve1 = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 0.3f, 0, 0), new Keyframe(2, 0, 0, 0));
        waveCurve.Curve_H = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(4, 0.2f, 0, 0), new Keyframe(8, 0, 0, 0));
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();

        TrackGeneratorDefault generator = new GameObject("TrackGenerator").AddComponent<TrackGeneratorDefault>();
        generator.segments = segments;
        generator.RandomizeSeed();
        generator.Reset(0);

        // A 32 m straight chunk at the origin, with no previous chunk, starts the track.
        TrackChunkBehavior behavior = generator.GetStraightChunk(32, null, Vector3.zero, Quaternion.identity);
        GameObject water = null;
        // && binds tighter than ||, so the break below fires at count 6 or later once water is
        // found, or at count 30 regardless.
        for (int count = 1; behavior != null; count++)
        {
            TrackChunk chunk = behavior.chunk;
            int vertices = behavior.GetComponentsInChildren<MeshFilter>().Sum(f => f.mesh.vertices.Length);
            Console.WriteLine("chunk " + behavior.name + " at " + chunk.position + ", length " + chunk.LastWaypoint().trackDistanceAbsolute.ToString("F1") + " m, " + vertices + " vertices");
            // Keeps the first water chunk's Track child, which is the object that gets the wave.
            if (water == null && chunk.trackMeshGenerator.type == TrackMeshGeneratorType.Water) water = behavior.transform.Find("Track").gameObject;
            if (count >= 6 && water != null || count >= 30) break;
            behavior = generator.GetNextChunk(chunk);
        }
        Console.WriteLine("distance: " + generator.DistanceCounter + " m");
        if (water == null) return;

        // The water chunk's prefab: a ground wave on its mesh, seen by the camera from behind its start.
        camera.transform.position = water.transform.position + water.transform.rotation * new Vector3(0, 10, -30);
        camera.transform.rotation = water.transform.rotation;
        GroundWave groundWave = water.AddComponent<GroundWave>();
        groundWave.SetMainCamera(camera);
        // SendMessage calls OnBecameVisible on each component of the Track object that defines it.
        water.SendMessage("OnBecameVisible");

        Mesh mesh = water.GetComponent<MeshFilter>().mesh;
        // The starting height of vertex 2 is the baseline that each frame's printed offset is
        // measured against.
        float baseHeight = mesh.vertices[2].y;
        for (int frame = 1; frame <= 5; frame++)
        {
            // Both clocks advance 0.1 s per frame (0.1, 0.2 … 0.5) before RunRepeatingInvokes is
            // called.
            Time.time = Time.realtimeSinceStartup = frame * 0.1f;
            MonoBehaviour.RunRepeatingInvokes();
            Console.WriteLine("frame " + frame + ": the wave moved vertex 2 of " + water.transform.parent.name + " by " + (mesh.vertices[2].y - baseHeight).ToString("F3") + " m");
        }
    }

    /// <summary>
    /// Creates a child of the factory object named after the type, with a new Material and empty
    /// shoulder arrays, so callers set only what differs.
    /// </summary>
    static T AddMaterial<T>(GameObject factory, TrackMaterialType type) where T : TrackMaterial
    {
        GameObject go = new GameObject(type.ToString());
        go.transform.parent = factory.transform;
        T material = go.AddComponent<T>();
        material.type = type;
        material.material = new Material();
        material.leftRoadShoulder = material.rightRoadShoulder = new RoadShoulderTextureAttribute[0];
        return material;
    }
}
