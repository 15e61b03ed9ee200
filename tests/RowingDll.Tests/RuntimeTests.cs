/*
 * Tests two runtime behaviours: a GroundWave component lifting water vertices while its object is
 * visible, and TrackGeneratorDefault chaining chunks taken from weighted segment sequences.
 * Segment lists are written and read back through a DataSerializer before they reach the
 * generator. Every chunk the generator creates is registered with Keep, so the base class destroys
 * it after the test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuntimeTests : SceneTest
{
    [Fact]
    public void GroundWaveRaisesTheInnerRowsInViewOnEachRepeatWhileVisible()
    {
        // Registers the River water material that the river chunk's water mesh is built with.
        Materials();
        WaveCurve curves = Root("WaveCurve").AddComponent<WaveCurve>();
        // Both curves are flat, so the lift does not depend on where on the curves the time falls.
        curves.Curve1 = new AnimationCurve(new Keyframe(0, 0.5f, 0, 0), new Keyframe(1, 0.5f, 0, 0));
        curves.Curve_H = new AnimationCurve(new Keyframe(0, 0.25f, 0, 0), new Keyframe(1, 0.25f, 0, 0));
        curves.Height = 2;
        Camera camera = Root("Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 5, -5);
        camera.farClipPlane = 20;
        // A 32 m straight chunk at resolution 8 has rows at 0, 8, 16, 24 and 32 m, and the water
        // generator puts two vertices on each row, so there are ten vertices.
        TrackChunk chunk = new TrackChunk { trackType = TrackMaterialType.River, trackMeshGenerator = new TrackMeshGeneratorWater(), waypoints = TrackChunk.GetStraightChunk(32, null).waypoints };
        chunk.Init(8);
        TrackChunkBehavior behavior = Root("1-river").AddComponent<TrackChunkBehavior>();
        behavior.Init(chunk, TrackPointGeneratorFactory.GetGenerator(TrackPointGeneratorType.Default), null, null);
        GameObject water = behavior.transform.Find("Track").gameObject;
        Mesh mesh = water.GetComponent<MeshFilter>().mesh;
        float[] built = mesh.vertices.Select(v => v.y).ToArray();

        // Until OnBecameVisible arrives, the wave leaves the built heights untouched even though
        // its repeating invoke runs.
        water.AddComponent<GroundWave>().SetMainCamera(camera);
        Time.time = 0.5f;
        MonoBehaviour.RunRepeatingInvokes();
        Assert.Equal(built, mesh.vertices.Select(v => v.y));

        water.SendMessage("OnBecameVisible");
        MonoBehaviour.RunRepeatingInvokes();
        // The camera at (0, 5, -5) is about 13.9 m from the row at z = 8 and about 21.6 m from the
        // row at z = 16. With a far plane of 20, only vertices 2 and 3 rise, while the first row
        // at z = 0 stays flat.
        Assert.Equal(new[] { 0, 0, 1.5f, 1.5f, 0, 0, 0, 0, 0, 0 }, mesh.vertices.Select(v => v.y));

        water.SendMessage("OnBecameInvisible");
        // A 40 m far plane would reach the z = 16 row (vertex 4). Its staying at 0 shows that
        // becoming invisible stops the updates.
        camera.farClipPlane = 40;
        Time.time = 1f;
        MonoBehaviour.RunRepeatingInvokes();
        Assert.Equal(0, mesh.vertices[4].y);
    }

    /// <summary>
    /// Writes the sequences out and reads them back as Segment objects through SegmentFactory, so
    /// the generator gets the deserialized form.
    /// </summary>
    static Segment[] Level(params SegmentSequence[] segments)
    {
        DataSerializer writer = new DataSerializer();
        writer.Serialize("segments", ref segments, SegmentFactory.Instance);
        Segment[] level = null;
        new DataSerializer(writer.ToString()).Serialize("segments", ref level, SegmentFactory.Instance);
        return level;
    }

    /// <summary>
    /// Each length becomes one straight chunk. Passing no lengths gives a sequence with no chunks.
    /// </summary>
    static SegmentSequence Sequence(string id, float probability, params float[] lengths)
    {
        return new SegmentSequence { id = id, probability = probability, chunks = lengths.Select(l => TrackChunk.GetStraightChunk(l, null)).ToArray() };
    }

    /// <summary>
    /// Starts from a 20 m straight chunk at z = 5 and requests each next chunk from the previous
    /// one until there are count chunks.
    /// </summary>
    List<TrackChunkBehavior> Generate(TrackGenerator generator, int count)
    {
        List<TrackChunkBehavior> chunks = new List<TrackChunkBehavior> { Keep(generator.GetStraightChunk(20, null, new Vector3(0, 0, 5), Quaternion.identity)) };
        while (chunks.Count < count) chunks.Add(Keep(generator.GetNextChunk(chunks[chunks.Count - 1].chunk)));
        return chunks;
    }

    [Fact]
    public void GeneratorChainsChunksOfItsSegmentsAndRepeatsThemForTheSameSeed()
    {
        // This 2 m left shoulder is what moves the first sidewall out to x = -9.5.
        Materials().GetMaterial(TrackMaterialType.Default).leftRoadShoulder = new[] { new RoadShoulderTextureAttribute { shoulderWidth = 2 } };
        TrackGeneratorDefault generator = Root("TrackGenerator").AddComponent<TrackGeneratorDefault>();
        generator.segments = Level(Sequence("a", 1, 40), Sequence("b", 3, 16, 24));
        generator.RandomizeSeed();
        // Ids start at 10. Calling Reset again with the same seed must replay the same draws,
        // which the final comparison relies on.
        generator.Reset(10);

        List<TrackChunkBehavior> chunks = Generate(generator, 8);

        Assert.Equal(Enumerable.Range(10, 8), chunks.Select(b => b.chunk.id));
        // The opening straight chunk comes from no segment, so its name carries only the id.
        Assert.Equal("10", chunks[0].name);
        Assert.All(chunks.Skip(1), b => Assert.Equal(b.chunk.id + "-" + b.chunk.debugInfo.segmentId, b.name));
        Assert.Contains(chunks, b => b.name.EndsWith("-b"));
        // Chunks run along +z from 5, and each starts where the previous one's last waypoint
        // distance ends.
        float end = 5;
        foreach (TrackChunkBehavior behavior in chunks)
        {
            Assert.True(behavior.chunk.position == new Vector3(0, 0, end));
            Assert.True(behavior.transform.Find("Track").position == new Vector3(0, 0, end));
            end += behavior.chunk.LastWaypoint().trackDistanceAbsolute;
        }
        Assert.Equal(end - 5, generator.DistanceCounter);
        // A chunk of the Default type gets no Collider child.
        Assert.Null(chunks[0].transform.Find("Collider"));
        Vector3[] sidewall = chunks[0].transform.Find("Sidewall").GetComponent<MeshFilter>().mesh.vertices;
        // 24 vertices for the 20 m chunk, whose rows fall at 0, 8, 16 and 20 m. -9.5 is the 7.5 m
        // half width plus the 2 m shoulder, and vertex 8 sits 2 m lower at the same x.
        Assert.Equal((4 * 2 * 3, -9.5f, new Vector3(-9.5f, -2, 0)), (sidewall.Length, sidewall[0].x, sidewall[8]));

        generator.Reset(10);
        // The same seed after Reset gives the same segment choices, and therefore the same names.
        Assert.Equal(chunks.Select(b => b.name), Generate(generator, 8).Select(b => b.name));
    }

    [Fact]
    public void SegmentOfProbabilityZeroNeverYieldsItsChunks()
    {
        Materials();
        TrackGeneratorDefault generator = Root("TrackGenerator").AddComponent<TrackGeneratorDefault>();
        // With a weight of 0 the first sequence must lose every draw, so each chunk after the
        // opening one comes from "always".
        generator.segments = Level(Sequence("never", 0, 30), Sequence("always", 0.5f, 10));
        generator.RandomizeSeed();
        generator.Reset(0);

        Assert.All(Generate(generator, 20).Skip(1), b => Assert.EndsWith("-always", b.name));
    }

    [Fact]
    public void SegmentWithoutChunksGivesNoChunkAndIsReported()
    {
        Materials();
        TrackGeneratorDefault generator = Root("TrackGenerator").AddComponent<TrackGeneratorDefault>();
        // No seed is set, because the only sequence has no chunks and the result cannot depend on
        // the draw.
        generator.segments = Level(Sequence("empty", 1));
        generator.Reset(0);

        Assert.Null(generator.GetNextChunk(null));
        // The report is read from the error stream that the base class captures.
        Assert.Contains("Segment generator returned a null chunk!!", errors.ToString());
    }
}
