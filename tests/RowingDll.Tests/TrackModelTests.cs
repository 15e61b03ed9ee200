/*
 * Covers the track model. It tests waypoint interpolation for each listed interpolator type and
 * nearest-point and distance lookups on interpolated waypoints. It also tests how a chunk is
 * placed after the previous one and takes its end profile, the cave-lighting modifier applied
 * during Init, and a DataSerializer round trip of a whole chunk.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackModelTests : SceneTest
{
    [Theory]
    [InlineData(WaypointInterpolatorType.直线)]
    [InlineData(WaypointInterpolatorType.三次插值样条曲线)]
    [InlineData(WaypointInterpolatorType.贝塞尔曲线)]
    public void InterpolatorGivesPointsEveryResolutionMetresFromTheFirstWaypointToTheLast(WaypointInterpolatorType type)
    {
        // The first leg is 32 m long and gives 4 steps of 8 m. The second, from (0, 32) to (16,
        // 48), gets 3 steps, and the final point makes 8 points in all.
        TrackWaypoint[] waypoints = { Waypoint(0, 0, 5), Waypoint(0, 32, 9), Waypoint(16, 48, 9, 90) };
        // Only the last waypoint is darkened, so the colour fades over the second leg.
        waypoints[2].trackColor = new Color32(0, 0, 0, 255);

        TrackWaypoint[] points = WaypointInterpolatorFactory.GetInterpolator(type).Generate(waypoints, 8);

        Assert.Equal(4 + 3 + 1, points.Length);
        Assert.Equal(waypoints[0], points[0]);
        Assert.Equal(waypoints[2], points[7]);
        // After one of four steps, the half width has moved a quarter of the way from 5 to 9,
        // which is 6.
        Assert.Equal((6f, -2f, new Vector2(2, 0)), (points[1].halfWidth, points[1].height, points[1].leftSegment));
        // Point 5 is one of three steps from white to black: 255 - 255 / 3 = 170.
        Assert.Equal(new Color32(170, 170, 170, 255), points[5].trackColor);
        // Each waypoint records the index of the interpolated point where its leg starts, and that
        // point carries the waypoint's distances.
        Assert.Equal(4, waypoints[1].interpolatedStartAt);
        Assert.Equal((points[4].trackDistanceAbsolute, points[4].trackDistanceNormalized), (waypoints[1].trackDistanceAbsolute, waypoints[1].trackDistanceNormalized));
        Assert.Equal((0f, 1f), (points[0].trackDistanceNormalized, points[7].trackDistanceNormalized));
        for (int i = 1; i < points.Length; i++)
        {
            float step = Vector3.Distance(points[i].position, points[i - 1].position);
            // Step lengths vary with the curve type but stay between 5 and 9 m.
            Assert.InRange(step, 5f, 9f);
            Assert.Equal(points[i - 1].trackDistanceAbsolute + step, points[i].trackDistanceAbsolute, 3);
        }
    }

    [Fact]
    public void InterpolateFindsTheNearestPointIgnoringHeightAndClampsToTheEnds()
    {
        TrackChunk chunk = TrackChunk.GetStraightChunk(32, null);
        chunk.Init(8);
        TrackWaypoint[] points = chunk.interpolatedWaypoints;

        // (2, 9, 12) matches z = 12 whatever its x offset and height, and 12 / 32 = 0.375.
        Assert.Equal((new Vector3(0, 0, 12), 0.375f), Pick(WaypointInterpolator.Interpolate(points, new Vector3(2, 9, 12))));
        // Positions before the start or past the end clamp to the first or last point. Distances
        // below 0 or above 1 clamp the same way.
        Assert.Equal((Vector3.zero, 0f), Pick(WaypointInterpolator.Interpolate(points, new Vector3(3, 0, -10))));
        Assert.Equal((new Vector3(0, 0, 32), 1f), Pick(WaypointInterpolator.Interpolate(points, new Vector3(0, 0, 100))));
        Assert.Equal((new Vector3(0, 0, 16), 0.5f), Pick(WaypointInterpolator.InterpolateFromTrackDistance(points, 0.5f)));
        Assert.Equal((Vector3.zero, 0f), Pick(WaypointInterpolator.InterpolateFromTrackDistance(points, -1f)));
        Assert.Equal((new Vector3(0, 0, 32), 1f), Pick(WaypointInterpolator.InterpolateFromTrackDistance(points, 2f)));
        // An enum value outside the listed ones falls back to the straight-line interpolator.
        Assert.IsType<WaypointInterpolatorLineal>(WaypointInterpolatorFactory.GetInterpolator((WaypointInterpolatorType)7));
    }

    static (Vector3, float) Pick(TrackWaypoint waypoint)
    {
        return (waypoint.position, waypoint.trackDistanceNormalized);
    }

    [Fact]
    public void ChunkFollowsTheLastChunksEndAndTakesItsProfile()
    {
        TrackChunk first = TrackChunk.GetStraightChunk(40, null);
        // A yaw of 90 turns the chunk's +z into +x, so its 40 m end lands at (41, 0, 2).
        first.InitPosition(null, new Vector3(1, 0, 2), Quaternion.Euler(new Vector3(0, 90, 0)));
        first.Init(8);
        TrackChunk next = new TrackChunk { waypoints = new[] { Waypoint(0, 0, 3), Waypoint(0, 16, 3) } };

        next.InitPosition(first, Vector3.zero, Quaternion.identity);
        // The first waypoint takes the previous chunk's end profile, half width 7.5 and height -2,
        // while later waypoints keep their own.
        next.MatchLastChunkLastWaypoint(first);
        next.Init(8);

        // 40 m at resolution 8 gives 6 interpolated points.
        Assert.Equal((new Vector3(1, 0, 2), 40f, 6), (first.position, first.LastWaypoint().trackDistanceAbsolute, first.interpolatedWaypoints.Length));
        Assert.True(next.position == new Vector3(41, 0, 2));
        Assert.True(next.rotation == first.rotation);
        Assert.Equal((7.5f, -2f, 3f), (next.waypoints[0].halfWidth, next.waypoints[0].height, next.waypoints[1].halfWidth));
        Assert.Equal(16f, next.LastWaypoint().trackDistanceAbsolute);
    }

    [Fact]
    public void CaveLightingLightsAPointEveryLightsDistanceWhenTheChunkInits()
    {
        TrackChunk chunk = TrackChunk.GetStraightChunk(64, null);
        WaypointModifierCaveLighting cave = (WaypointModifierCaveLighting)WaypointModifierFactory.Instance.GetGenerator(WaypointModifierType.CaveLighting);
        cave.lightsDistance = 20;
        cave.lightColor = new Color32(255, 200, 0, 255);
        chunk.waypointModifiers = new WaypointModifier[] { cave };

        // The modifiers run during Init on the interpolated points.
        chunk.Init(8);

        int[] lit = Enumerable.Range(0, 9).Where(i => chunk.interpolatedWaypoints[i].trackColor.Equals(cave.lightColor)).ToArray();
        // Points lie every 8 m, and a point is lit once it is at least 20 m past the last lit one:
        // 0, 24 and 48 m. The point at 64 m is only 16 m past 48, so it stays dark.
        Assert.Equal(new[] { 0, 3, 6 }, lit);
        // The sidewall colour follows the track colour on every point, lit or not.
        Assert.All(chunk.interpolatedWaypoints, w => Assert.Equal(w.trackColor, w.sidewallColor));
        Assert.Equal(cave.noLightColor, chunk.interpolatedWaypoints[4].trackColor);
    }

    [Fact]
    public void ChunkSavedThroughDataSerializerComesBackEqual()
    {
        TrackChunk chunk = new TrackChunk { trackType = TrackMaterialType.River, interpolatorType = WaypointInterpolatorType.贝塞尔曲线, trackMeshGenerator = new TrackMeshGeneratorWater() };
        chunk.startPosition.position = new Vector3(0, 1, 2);
        chunk.waypoints = new[] { Waypoint(0, 0, 5), Waypoint(3, 20, 6, 30) };
        // Two modifiers of different kinds check that each comes back as its own subtype with its
        // own fields.
        chunk.waypointModifiers = new WaypointModifier[] { new WaypointModifierCaveLighting { lightsDistance = 12 }, new WaypointModifier(WaypointModifierType.None) };

        TrackChunk copy = RoundTrip(chunk);

        Assert.Equal((TrackMaterialType.River, WaypointInterpolatorType.贝塞尔曲线, new Vector3(0, 1, 2)), (copy.trackType, copy.interpolatorType, copy.startPosition.position));
        Assert.Equal(chunk.waypoints, copy.waypoints);
        Assert.IsType<TrackMeshGeneratorWater>(copy.trackMeshGenerator);
        // The first modifier must come back as the cave-lighting subtype with its lightsDistance
        // kept.
        Assert.Equal(12f, Assert.IsType<WaypointModifierCaveLighting>(copy.waypointModifiers[0]).lightsDistance);
        Assert.Equal(WaypointModifierType.None, copy.waypointModifiers[1].type);
    }
}
