/*
 * Checks that DataSerializer carries data objects through text and back: nested objects and arrays
 * in a build group, enums and int arrays, names missing from the input, and arrays of factory-made
 * subclasses with null entries. Most cases go through RoundTrip; the last builds a writer and
 * reader by hand, showing the pattern: a DataSerializer made without text writes, one made from
 * text reads, and the same Serialize call serves both.
 */
using UnityEngine;
using Xunit;

public class DataSerializerTests : SceneTest
{
    [Fact]
    public void BuildGroupWithItsListsSurvivesTheRoundTrip()
    {
        // Four of the group's arrays get one element each, including a build whose component info
        // holds an animation clip three levels down; fishPush is left unset.
        BuildGroupData group = new BuildGroupData();
        group.buildList = new[] { new BuildInfoData { buildName = "house", localPosition = new Vector3(1, 2, 3), localRotation = new Vector3(0, 90, 0), localScale = Vector3.one,
            buildCompInfo = new BuildComponentInfoData { moveType = 2, speed = 1.5f, target = Vector3.up, animClip = new ObstacleAnimClipData { name = "open", speed = 0.5f, wrapMode = 1 } } } };
        // The rotation comes from Euler, so the check below takes its expected value from the
        // original rather than from a literal.
        group.deadZone = new[] { new DeadTriggerData { name = "pit", localRotation = Quaternion.Euler(new Vector3(0, 30, 0)), resurrectPosition = new Vector3(0, 0, -5) } };
        group.boxCollider = new[] { new BoxColliderData { name = "wall", colliderSize = new Vector3(2, 3, 4) } };
        // 0.1f has no exact binary form, so it tests that the text keeps floats exact: tuple and
        // array asserts use Equals, which for these Vector3 and Quaternion values compares
        // components exactly, not within the 1e-5 tolerance of ==.
        group.roadSpline = new[] { new RoadSplineData { splineNodesPos = new[] { Vector3.zero, new Vector3(0.1f, 0, 7) }, splineNodesRot = new[] { Quaternion.identity, Quaternion.Euler(new Vector3(0, 45, 0)) }, trackId = 3 } };

        BuildGroupData copy = RoundTrip(group);

        BuildInfoData house = Assert.Single(copy.buildList);
        Assert.Equal(("house", new Vector3(1, 2, 3), new Vector3(0, 90, 0), Vector3.one), (house.buildName, house.localPosition, house.localRotation, house.localScale));
        Assert.Equal((2, 1.5f, Vector3.up), (house.buildCompInfo.moveType, house.buildCompInfo.speed, house.buildCompInfo.target));
        Assert.Equal(("open", 0.5f, 1), (house.buildCompInfo.animClip.name, house.buildCompInfo.animClip.speed, house.buildCompInfo.animClip.wrapMode));
        Assert.Equal(("pit", group.deadZone[0].localRotation, new Vector3(0, 0, -5)), (copy.deadZone[0].name, copy.deadZone[0].localRotation, copy.deadZone[0].resurrectPosition));
        Assert.Equal(("wall", new Vector3(2, 3, 4)), (copy.boxCollider[0].name, copy.boxCollider[0].colliderSize));
        Assert.Equal(group.roadSpline[0].splineNodesPos, copy.roadSpline[0].splineNodesPos);
        Assert.Equal(group.roadSpline[0].splineNodesRot, copy.roadSpline[0].splineNodesRot);
        Assert.Equal(3, copy.roadSpline[0].trackId);
        // An array that was never assigned must read back as null, not as an empty array.
        Assert.Null(copy.fishPush);
    }

    [Fact]
    public void EnumsAndIntArraysSurviveTheRoundTrip()
    {
        // debuffType is never set, so the NPC expected below is whatever a new object holds;
        // debuffMax is a float field filled from the int literal 80.
        ObstacleComponentDebuffVO debuff = RoundTrip(new ObstacleComponentDebuffVO { debuffMax = 80, debuffSeflLiveIdList = new[] { 4, 7 } });
        ObstacleMoreData more = RoundTrip(new ObstacleMoreData { gapTime = 0.5f, Vec = Vector3.one, str = "move" });

        Assert.Equal((80f, ObstacleDebuffType.NPC), (debuff.debuffMax, debuff.debuffType));
        Assert.Equal(new[] { 4, 7 }, debuff.debuffSeflLiveIdList);
        // state and type are left alone and come back as their enums' single members.
        Assert.Equal((ObstacleMoreState.初始化, ObstacleMoreItemType.显示, 0.5f, Vector3.one, "move"), (more.state, more.type, more.gapTime, more.Vec, more.str));
    }

    [Fact]
    public void NameAbsentFromTheTextKeepsTheFieldsValue()
    {
        PropSpawnInfoData data = new PropSpawnInfoData();
        // The text names only two fields; showRate and colliderRadius must keep the 1f a new
        // object starts with, so reading leaves the field of an absent name untouched instead of
        // resetting it.
        data.Serialize(new DataSerializer("{\"spawnID\": 5, \"isShow\": false}"));

        Assert.Equal((5, false, 1f, 1f), (data.spawnID, data.isShow, data.showRate, data.colliderRadius));
    }

    [Fact]
    public void ArrayElementsComeBackAsTheirFactorysClassesAndNullStaysNull()
    {
        // A null, a SegmentSequence and a plain Segment built with SegmentType.None, so each slot
        // checks a different outcome.
        Segment[] segments = { null, new SegmentSequence { id = "a", probability = 2 }, new Segment(SegmentType.None) };
        DataSerializer writer = new DataSerializer();
        writer.Serialize("segments", ref segments, SegmentFactory.Instance);

        // copy starts null and is passed by ref, so reading must create the array itself.
        Segment[] copy = null;
        new DataSerializer(writer.ToString()).Serialize("segments", ref copy, SegmentFactory.Instance);

        Assert.Null(copy[0]);
        // IsType is an exact class check: the second element must come back as SegmentSequence
        // through SegmentFactory, keeping the base-class probability too.
        Assert.Equal(("a", 2f), (Assert.IsType<SegmentSequence>(copy[1]).id, copy[1].probability));
        // A plain Segment must stay a Segment, not turn into a subclass.
        Assert.IsType<Segment>(copy[2]);
    }
}
