/*
 * Tests the proxy layer that mirrors serializable data as child GameObjects: an array behaviour
 * makes one proxy per element, named with a leading index; nested arrays become child arrays; and
 * saving reads transforms back into data. The tests also cover ordering by that index, edit-mode
 * Update writing added or removed proxies into the parent's data, rebuilding data when a proxy has
 * lost it, and the reflection helpers that find array and non-inline fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProxyTests : SceneTest
{
    /// <summary>
    /// Creates a named array behaviour under a new Level root with the given factory, then one
    /// proxy per item.
    /// </summary>
    DataSerializableArrayBehavior Array(string name, IDataSerializableFactory factory, System.Array items)
    {
        DataSerializableArrayBehavior array = DataSerializableArrayBehavior.CreateDataSerializableArray(Root("Level").transform, factory, name);
        array.CreateProxyGameObjects(items);
        return array;
    }

    [Fact]
    public void ChunkProxiesStandAtTheirWaypointsAndSaveTheirEdits()
    {
        TrackChunk chunk = TrackChunk.GetStraightChunk(40, null);
        DataSerializableArrayBehavior chunks = Array("Chunks", new DefaultDataSerializableFactory<TrackChunk>(), new[] { chunk, TrackChunk.GetStraightChunk(10, null) });

        DataSerializableProxyBehavior proxy = chunks.GetSortedProxies()[0];
        Transform waypoints = proxy.transform.Find("Waypoints");
        // Proxy names are the element's index, a dash and its class name; a chunk proxy holds two
        // child arrays, and its waypoint proxies stand at the waypoint positions 0 and 40.
        Assert.Equal(new[] { "0-TrackChunk", "1-TrackChunk" }, chunks.GetSortedProxies().Select(p => p.name));
        Assert.Equal(new[] { "Waypoints", "Waypoint Modifiers" }, Enumerable.Range(0, proxy.transform.childCount).Select(i => proxy.transform.GetChild(i).name));
        Assert.Equal(new[] { Vector3.zero, new Vector3(0, 0, 40) }, waypoints.GetComponent<DataSerializableArrayBehavior>().GetSortedProxies().Select(p => p.transform.localPosition));

        // Moving waypoint 1's proxy and saving must carry the new position and rotation into the
        // data, while halfWidth, which no transform part holds, keeps 7.5.
        waypoints.GetChild(1).localPosition = new Vector3(3, 0, 50);
        waypoints.GetChild(1).localRotation = Quaternion.Euler(new Vector3(0, 30, 0));
        IDataSerializable[] saved = chunks.SaveProxyGameObjects(true);

        Assert.Equal(2, saved.Length);
        TrackWaypoint moved = ((TrackChunk)saved[0]).waypoints[1];
        // The tuple compares with Equals, exact per component, so the saved rotation must be
        // exactly the quaternion set on the transform.
        Assert.Equal((new Vector3(3, 0, 50), Quaternion.Euler(new Vector3(0, 30, 0)), 7.5f), (moved.position, moved.rotation, moved.halfWidth));
    }

    [Fact]
    public void BuildGroupProxyKeepsItsBuildingsAsChildrenAndSavesThemAsTheyStand()
    {
        BuildGroupData group = new BuildGroupData { buildList = new[] { new BuildInfoData { buildName = "tower", localPosition = new Vector3(1, 0, 2), localRotation = new Vector3(0, 90, 0), localScale = Vector3.one,
            buildCompInfo = new BuildComponentInfoData { speed = 3 } } } };
        DataSerializableArrayBehavior builds = Array("Builds", new BuildGroupFactory(), new[] { group });
        DataSerializableProxyBehavior proxy = builds.GetSortedProxies()[0];
        // The group's buildings are not created with the proxy; they appear only once
        // DeserializeBulids is sent to its BuildGroup component.
        Assert.Equal(0, proxy.transform.childCount);

        proxy.GetComponent("BuildGroup").SendMessage("DeserializeBulids");
        Transform tower = proxy.transform.Find("tower");
        // The y angle is rounded because eulerAngles goes through asin and atan2 and does not
        // return exactly 90.
        Assert.Equal((new Vector3(1, 0, 2), 90f), (tower.localPosition, System.MathF.Round(tower.localRotation.eulerAngles.y)));
        tower.localPosition = new Vector3(5, 0, 5);
        // A bare object parented under the group after loading is saved as a building too, named
        // after the object and placed after tower.
        new GameObject("tree").transform.parent = proxy.transform;
        BuildGroupData saved = (BuildGroupData)builds.SaveProxyGameObjects(true)[0];

        Assert.Equal(new[] { "tower", "tree" }, saved.buildList.Select(b => b.buildName));
        // Position comes from the moved transform, while speed 3, which no transform holds, is
        // kept from the loaded data; localRotation holds Euler angles in a Vector3.
        Assert.Equal((new Vector3(5, 0, 5), 90f, 3f), (saved.buildList[0].localPosition, System.MathF.Round(saved.buildList[0].localRotation.y), saved.buildList[0].buildCompInfo.speed));
    }

    [Fact]
    public void ProxiesAreOrderedAndNumberedByTheirLeadingIndex()
    {
        DataSerializableArrayBehavior chunks = Array("Chunks", new DefaultDataSerializableFactory<TrackChunk>(), new[] { TrackChunk.GetStraightChunk(10, null) });
        DataSerializableProxyBehavior added = chunks.AddEmptyProxy();
        // AddEmptyProxy takes the next index and gives a chunk with no waypoints.
        Assert.Equal(("1-TrackChunk", 0), (added.name, added.transform.Find("Waypoints").childCount));

        // Order comes from the number before the dash, not from string order: 9 sorts ahead of 10,
        // where comparing text would put 10 first.
        chunks.GetSortedProxies()[0].name = "10-first";
        added.name = "9-second";
        Assert.Same(added, chunks.GetSortedProxies()[0]);

        // Renaming numbers the proxies again from 0 in their current order, so the added proxy,
        // first because of its 9, becomes 0-TrackChunk.
        chunks.RenameProxyGameObjects();
        Assert.Equal(new[] { "0-TrackChunk", "1-TrackChunk" }, chunks.GetSortedProxies().Select(p => p.name));
        Assert.Same(added, chunks.GetSortedProxies()[0]);
    }

    [Fact]
    public void EditModeUpdateSavesAddedAndRemovedProxiesIntoTheParentsData()
    {
        SegmentGeneratorEditorBehavior editor = Root("road").AddComponent<SegmentGeneratorEditorBehavior>();
        editor.segmentGenerator = new SegmentSequence { chunks = new[] { TrackChunk.GetStraightChunk(40, null) } };
        editor.CreateProxyGameObjects();
        DataSerializableArrayBehavior chunks = editor.transform.Find("Chunks").GetComponent<DataSerializableArrayBehavior>();
        // The first Update runs with the data unchanged; the later ones follow an add and a
        // removal.
        chunks.Update();

        DataSerializableProxyBehavior added = chunks.AddEmptyProxy();
        // In edit mode, Update writes the added proxy into the editor's SegmentSequence, giving
        // two chunks.
        chunks.Update();
        Assert.Equal(2, ((SegmentSequence)editor.segmentGenerator).chunks.Length);
        // With segmentGenerator cleared, Init rebuilds it from the proxies, again with two chunks.
        editor.segmentGenerator = null;
        editor.Init();
        Assert.Equal(2, ((SegmentSequence)editor.segmentGenerator).chunks.Length);

        // Destroying a proxy and then updating shrinks the data back to one chunk.
        Object.DestroyImmediate(added.gameObject);
        chunks.Update();
        Assert.Single(((SegmentSequence)editor.segmentGenerator).chunks);
    }

    [Fact]
    public void ProxyRebuildsItsDataAndResetsTheTransformPartsItsDataDoesNotTake()
    {
        DataSerializableArrayBehavior chunks = Array("Chunks", new DefaultDataSerializableFactory<TrackChunk>(), new[] { TrackChunk.GetStraightChunk(40, null) });
        DataSerializableProxyBehavior chunk = chunks.GetSortedProxies()[0];
        DataSerializableProxyBehavior waypoint = chunk.transform.Find("Waypoints").GetComponent<DataSerializableArrayBehavior>().GetSortedProxies()[1];

        // With both data and factory cleared, Init rebuilds the chunk from its proxies, restoring
        // the waypoint at 40.
        chunk.dataSerializable = null;
        chunk.factory = null;
        chunk.Init();
        Assert.Equal(new Vector3(0, 0, 40), ((TrackChunk)chunk.dataSerializable).waypoints[1].position);

        // Update resets what the data does not store: the chunk proxy goes back to the origin and
        // the waypoint's scale to one, while the waypoint keeps its moved position.
        chunk.transform.localPosition = waypoint.transform.localPosition = Vector3.one;
        waypoint.transform.localScale = new Vector3(2, 2, 2);
        chunk.Update();
        waypoint.Update();
        Assert.Equal((Vector3.zero, Vector3.one, Vector3.one), (chunk.transform.localPosition, waypoint.transform.localPosition, waypoint.transform.localScale));
    }

    /// <summary>
    /// A holder with one inline field, whose arrays are found through it, and two non-inline
    /// fields, one naming a factory and one not.
    /// </summary>
    class Holder : IDataSerializable
    {
        [DataSerializable]
        public SegmentSequence segment = new SegmentSequence();
        [DataSerializable(inlineEditing = false, factory = typeof(DefaultDataSerializableFactory<TrackChunkStartPosition>))]
        public TrackChunkStartPosition start;
        [DataSerializable(inlineEditing = false)]
        public TrackChunkStartPosition end;

        public void Serialize(DataSerializer dataSerializer)
        {
        }
    }

    [Fact]
    public void ReflectionFindsArrayAndNonInlineFieldsTheSameOnEveryCall()
    {
        Holder holder = new Holder();
        string[] names = { "Segment.Chunks", "Segment.Obstacles", "Segment.Builds" };

        // Display names join the field and array names; the call is repeated to check that a
        // second lookup gives the same list.
        Assert.Equal(names, ReflectionUtils.GetArrayFields(holder).Select(i => i.niceFieldName));
        Assert.Equal(names, ReflectionUtils.GetArrayFields(holder).Select(i => i.niceFieldName));
        // Every array field of BuildGroupData reports itself as not visible.
        Assert.All(ReflectionUtils.GetArrayFields(new BuildGroupData()), i => Assert.False(i.visible));
        // Non-inline fields that are null are not listed; once both are set, they appear in
        // declaration order.
        Assert.Empty(ReflectionUtils.GetNonInlineFields(holder));
        holder.start = holder.end = new TrackChunkStartPosition();
        Assert.Equal(new[] { "Start", "End" }, ReflectionUtils.GetNonInlineFields(holder).Select(i => i.niceFieldName));

        TrackChunk chunk = new TrackChunk { id = 3 };
        // GetField matches name and type together, so asking for rotation as a Vector3 gives null.
        Assert.NotNull(ReflectionUtils.GetField(chunk, "rotation", typeof(Quaternion)));
        Assert.Null(ReflectionUtils.GetField(chunk, "rotation", typeof(Vector3)));
        // Expects the fallback 5 although id was set to 3, while trackType gives its own Default
        // over the River fallback.
        Assert.Equal(5, ReflectionUtils.GetFieldValue(chunk, "id", 5));
        Assert.Equal(TrackMaterialType.Default, ReflectionUtils.GetFieldValue(chunk, "trackType", TrackMaterialType.River));
    }
}
