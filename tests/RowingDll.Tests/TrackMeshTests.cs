/*
 * Builds meshes from track points with the road, water, empty, shoulder and sidewall generators,
 * then checks vertex counts, positions, UVs and colours. Points come from straight chunks
 * interpolated every 8 m, so a chunk of length L gives L / 8 + 1 rows. Each Generate call uses a
 * new MeshBuilder. The shoulder test instead feeds two generators into one builder, so their
 * vertices follow one another.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackMeshTests : SceneTest
{
    /// <summary>
    /// Passes null as the fourth argument and returns whatever the builder collected.
    /// </summary>
    static Mesh Generate(TrackMeshGenerator generator, TrackPoint[] points, TrackMaterial material, TrackChunk lastChunk = null)
    {
        MeshBuilder builder = new MeshBuilder();
        generator.GenerateMesh(builder, points, material, null, lastChunk);
        return builder.GetMesh(true);
    }

    [Fact]
    public void RoadGivesFourVerticesARowWithItsUvWalkingAlongTheTextureAndBack()
    {
        TrackMaterial road = Materials().GetMaterial(TrackMaterialType.Default);

        Mesh mesh = Generate(new TrackMeshGeneratorDefault(), Points(TrackChunk.GetStraightChunk(64, null)), road);

        // 64 m gives 9 rows of 4 vertices, and 8 gaps × 3 quads × 6 indices give 144.
        Assert.Equal(9 * 4, mesh.vertices.Length);
        Assert.Equal(8 * 3 * 6, mesh.triangles.Length);
        // The last row: the road edges at ±7.5 and the inner vertices 2 m inside at ±5.5.
        Assert.Equal(new[] { new Vector3(-7.5f, 0, 64), new Vector3(-5.5f, 0, 64), new Vector3(5.5f, 0, 64), new Vector3(7.5f, 0, 64) }, mesh.vertices.Skip(32));
        float vTop = 1 - 32f / 1024, vBottom = 1 - 95f / 1024;
        // V walks from vTop at 0 m to vBottom at 32 m and back to vTop at 64 m.
        Assert.Equal(new[] { vTop, vBottom, vTop }, new[] { 0, 4, 8 }.Select(row => mesh.uv[row * 4].y));
        // U across a row is each vertex's share of the 15 m width, scaled to 511/1024. The vertex
        // 2 m in gets 2/15 of that.
        Assert.Equal(new[] { 0f, 2f / 15 * 511 / 1024, 511f / 1024 }, new[] { 0, 1, 3 }.Select(i => mesh.uv[i].x));
        Assert.All(mesh.colors32, c => Assert.Equal(new Color32(255, 255, 255, 255), c));

        TrackChunk widening = TrackChunk.GetStraightChunk(16, null);
        // Widening the end waypoint slants the row edges, so u follows the measured distances
        // between vertices rather than fixed half widths.
        widening.waypoints[1].halfWidth = 11.5f;
        mesh = Generate(new TrackMeshGeneratorDefault(), Points(widening), road);
        Vector3[] row1 = mesh.vertices.Skip(4).Take(4).ToArray();
        float across = Vector3.Distance(row1[0], row1[1]) + Vector3.Distance(row1[1], row1[2]) + Vector3.Distance(row1[2], row1[3]);
        Assert.Equal(Vector3.Distance(row1[0], row1[1]) / across * 511 / 1024, mesh.uv[5].x, 5);
    }

    [Fact]
    public void RoadPointUnderHalfAMetreFromTheLastOrTurnedAwayIsRed()
    {
        TrackMaterial road = Materials().GetMaterial(TrackMaterialType.Default);
        // The third waypoint is 0.3 m past the second, and the fourth lies 10 m sideways from the
        // line of travel.
        TrackWaypoint[] waypoints = { Waypoint(0, 0, 5), Waypoint(0, 10, 5), Waypoint(0, 10.3f, 5), Waypoint(10, 12, 5), Waypoint(0, 40, 5) };

        Mesh mesh = Generate(new TrackMeshGeneratorDefault(), TrackPointGeneratorDefault.GeneratePointsDefault(waypoints), road);

        // Green drops to 0 on rows 2 and 3, which marks them red, while the other rows stay white.
        Assert.Equal(new byte[] { 255, 255, 0, 0, 255 }, Enumerable.Range(0, 5).Select(row => mesh.colors32[row * 4].g));
    }

    [Fact]
    public void RiverChunkPutsItsBedCutEveryRiverMeshWidthInTrackAndItsRoadInCollider()
    {
        TrackMaterial river = Materials().GetMaterial(TrackMaterialType.River);
        TrackChunk chunk = TrackChunk.GetStraightChunk(16, null);
        chunk.trackType = TrackMaterialType.River;

        // Through the default generator, a river chunk yields both parts: 9 bed vertices and 4
        // road vertices on each of 3 rows.
        Assert.Equal(3 * 9 + 3 * 4, Generate(new TrackMeshGeneratorDefault(), Points(chunk), river).vertices.Length);

        TrackChunkBehavior behavior = Root("river").AddComponent<TrackChunkBehavior>();
        behavior.Init(chunk, TrackPointGeneratorFactory.GetGenerator(TrackPointGeneratorType.Default), null, null);
        Mesh bed = behavior.transform.Find("Track").GetComponent<MeshFilter>().mesh;

        // After the left edge pair (-7.5, -5.5), the bed is cut every 2 m from -4.5 up to 7.5.
        Assert.Equal(new float[] { -7.5f, -5.5f, -4.5f, -2.5f, -0.5f, 1.5f, 3.5f, 5.5f, 7.5f }, bed.vertices.Take(9).Select(v => v.x));
        Assert.Equal(3 * 9, bed.vertices.Length);
        // The behaviour splits the parts: the bed goes to Track, and the 12 road vertices go to
        // the Collider's shared mesh.
        Assert.Equal(3 * 4, behavior.transform.Find("Collider").GetComponent<MeshCollider>().sharedMesh.vertices.Length);
    }

    [Fact]
    public void WaterGivesTwoVerticesARowOrOneQuadWhenWideAndOfOneColour()
    {
        TrackMaterial water = Materials().GetMaterial(TrackMaterialType.River);
        TrackChunk wide = TrackChunk.GetStraightChunk(32, null);
        // A half width of 600 on both waypoints makes the water wide enough for the single-quad
        // case.
        wide.waypoints[0].halfWidth = wide.waypoints[1].halfWidth = 600;

        // This first mesh comes from a normal 15 m wide chunk, with rows at 0, 8, 16, 24 and 32 m
        // and two vertices on each.
        Mesh mesh = Generate(new TrackMeshGeneratorWater(), Points(TrackChunk.GetStraightChunk(32, null)), water);

        Assert.Equal(new[] { new Vector3(-7.5f, 0, 0), new Vector3(7.5f, 0, 0), new Vector3(-7.5f, 0, 8) }, mesh.vertices.Take(3));
        // 5 rows × 2 vertices, and 4 gaps × 6 indices.
        Assert.Equal((5 * 2, 4 * 6), (mesh.vertices.Length, mesh.triangles.Length));
        // The wide chunk collapses to one quad: 4 vertices and 6 indices.
        Assert.Equal((4, 6), (Generate(new TrackMeshGeneratorWater(), Points(wide), water).vertices.Length, Generate(new TrackMeshGeneratorWater(), Points(wide), water).triangles.Length));
        Assert.Empty(Generate(new TrackMeshGeneratorEmpty(), Points(wide), water).vertices);
    }

    [Fact]
    public void WaterOnAMaterialThatIsNotWaterIsReportedAndGetsNoMesh()
    {
        TrackMaterial road = Materials().GetMaterial(TrackMaterialType.Default);

        // The Default material is not a water material, so no vertices are produced and an error
        // is logged.
        Assert.Empty(Generate(new TrackMeshGeneratorWater(), Points(TrackChunk.GetStraightChunk(32, null)), road).vertices);
        Assert.Contains("道路类型应设为Water类型", errors.ToString());
    }

    [Fact]
    public void UvWalkGoesOnAfterAChunkOfTheSameGeneratorAndRestartsAfterAnother()
    {
        TrackMaterial water = Materials().GetMaterial(TrackMaterialType.River);
        TrackPoint[] points = Points(TrackChunk.GetStraightChunk(16, null));
        // Only the previous chunk's generator is set. Its type decides whether the UV walk carries
        // on.
        TrackChunk lastWater = new TrackChunk { trackMeshGenerator = new TrackMeshGeneratorWater() };

        Generate(new TrackMeshGeneratorWater(), points, water);
        // After a chunk with a water generator, V starts at 0.25. After a chunk with a different
        // generator, it starts again at 0.
        Assert.Equal(0.25f, Generate(new TrackMeshGeneratorWater(), points, water, lastWater).uv[0].y);
        Assert.Equal(0f, Generate(new TrackMeshGeneratorWater(), points, water, new TrackChunk()).uv[0].y);
    }

    [Fact]
    public void ShoulderStripStandsAtItsOffsetAndTheWallsRiseBeyondTheShoulders()
    {
        TrackMaterial road = Materials().GetMaterial(TrackMaterialType.Default);
        // A 2 m left strip that samples a 256 × 64 region of the texture.
        road.leftRoadShoulder = new[] { new RoadShoulderTextureAttribute { shoulderWidth = 2, textureRect = new Rect(256, 0, 256, 64) } };
        TrackPoint[] points = Points(TrackChunk.GetStraightChunk(16, null));
        RoadShoulderMeshGeneratorDefult shoulder = new RoadShoulderMeshGeneratorDefult();
        SidewallMeshGenerator wall = new SidewallMeshGenerator();
        MeshBuilder builder = new MeshBuilder();

        // The strip goes on the left with offset (1, 0.5, 0), so it starts 1 m beyond the 7.5 m
        // edge and 0.5 m up.
        shoulder.SetRoadShoulderAttribute(true, new Vector3(1, 0.5f, 0), 0);
        shoulder.GenerateMesh(builder, points, road, null, null);
        // The first offset moves the left wall 3 m out and 0.5 m up. The second offset is zero.
        wall.Offset(new Vector3(3, 0.5f, 0), Vector3.zero);
        wall.GenerateMesh(builder, points, road, null, null);
        Mesh mesh = builder.GetMesh(true);

        // 3 rows × 2 strip vertices, plus 3 rows × 2 walls × 2 vertices.
        Assert.Equal(3 * 2 * 3, mesh.vertices.Length);
        // -7.5 - 1 = -8.5 for the inner strip vertex, and -8.5 - 2 = -10.5 for the outer one.
        Assert.Equal(new[] { new Vector3(-10.5f, 0.5f, 0), new Vector3(-8.5f, 0.5f, 0) }, mesh.vertices.Take(2));
        Assert.Equal(new[] { 0.5f, 0.25f }, mesh.uv.Take(2).Select(uv => uv.x));
        Assert.Equal(mesh.uv, mesh.uv2);
        // The left wall stands at -7.5 - 3 = -10.5 and runs 2 m down, from 0.5 to -1.5.
        Assert.Equal(new[] { new Vector3(-10.5f, -1.5f, 0), new Vector3(-10.5f, 0.5f, 0) }, mesh.vertices.Skip(6).Take(2));
        // With a zero offset, the right wall on the last row stays at the road edge x = 7.5 and
        // runs from 0 down to -2.
        Assert.Equal(new[] { new Vector3(7.5f, 0, 16), new Vector3(7.5f, -2, 16) }, mesh.vertices.Skip(16));
    }
}
