/*
 * Tests the editor-side track tools: the chunk preview that places marker objects and draws road
 * meshes, the baking tools that build a road model chunk by chunk and fold it back into segment
 * data, and the receiver that records lightmap results per road name and build id. The behaviours
 * are driven by calling Update, OnDrawGizmos and tool methods directly, and results are read from
 * the recording Graphics and Gizmos lists, which each test expects to start empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorToolTests : SceneTest
{
    [Fact]
    public void ChunkPreviewPlacesItsMarkersAndDrawsTheChunkInEditMode()
    {
        // With the road material marked open and given otherMaterial, the edit-mode draw below
        // expects two meshes, the one with otherMaterial first.
        TrackMaterial road = Materials().GetMaterial(TrackMaterialType.Default);
        road.isOpenRoadMaterial = true;
        road.otherMaterial = new Material();
        TrackChunk chunk = TrackChunk.GetStraightChunk(32, null);
        // Moving the start position off the origin lets the check below see the marker copy it.
        chunk.startPosition.position = new Vector3(0, 0, 2);
        chunk.Init(8);
        TrackChunkEditorBehavior preview = Root("Preview").AddComponent<TrackChunkEditorBehavior>();

        // Called twice on purpose: the preview must still have exactly two children, so a second
        // call replaces its markers instead of adding more.
        preview.InitFromChunk(chunk);
        preview.InitFromChunk(chunk);
        Assert.Equal(2, preview.transform.childCount);
        Assert.Equal(new Vector3(0, 0, 2), preview.transform.Find("Start Position").localPosition);
        // A straight chunk has two waypoints, so Waypoint-1 is the last one, standing at the
        // chunk's 32 length and carrying an arrow marker.
        Transform last = preview.transform.Find("Waypoints").Find("Waypoint-1");
        Assert.Equal(new Vector3(0, 0, 32), last.localPosition);
        Assert.NotNull(last.GetComponent<ArrowEditorBehavior>());

        // Application.isPlaying is still false here, so Update takes its edit-mode path; each mesh
        // is expected to have 20 vertices.
        preview.Update();
        Assert.Equal(new[] { road.otherMaterial, road.material }, Graphics.drawnMeshes.Select(d => d.material));
        Assert.Equal((5 * 4, 5 * 4), (Graphics.drawnMeshes[0].mesh.vertices.Length, Graphics.drawnMeshes[1].mesh.vertices.Length));

        // OnDrawGizmos is expected to add 24 lines in all; the third runs 2 units along x,
        // starting at x = -7.5.
        preview.OnDrawGizmos();
        Assert.Equal(4 + 5 * 4, Gizmos.lines.Count);
        Assert.Equal((new Vector3(-7.5f, 0, 0), new Vector3(-5.5f, 0, 0)), (Gizmos.lines[2].from, Gizmos.lines[2].to));

        // Once playing, Update must draw nothing more: the count stays at the two meshes from the
        // edit-mode call.
        Application.isPlaying = true;
        preview.Update();
        Assert.Equal(2, Graphics.drawnMeshes.Count);
    }

    [Fact]
    public void ChunkPreviewWithoutTrackMaterialsDrawsNothing()
    {
        // Materials() is not called in this test, and Update must then draw nothing rather than
        // fail.
        TrackChunk chunk = TrackChunk.GetStraightChunk(32, null);
        chunk.Init(8);
        TrackChunkEditorBehavior preview = Root("Preview").AddComponent<TrackChunkEditorBehavior>();
        preview.InitFromChunk(chunk);

        preview.Update();

        Assert.Empty(Graphics.drawnMeshes);
    }

    /// <summary>
    /// Builds a road object with baking tools and a segment editor holding two straight chunks, 40
    /// and 24 long, and two build groups with one and two references to the same house, then has
    /// the editor create proxy objects for that data.
    /// </summary>
    static GameObject Road(string name, Transform parent, int buildId)
    {
        GameObject road = new GameObject(name);
        road.transform.parent = parent;
        RoadBakingTools tools = road.AddComponent<RoadBakingTools>();
        tools.buildId = buildId;
        SegmentGeneratorEditorBehavior editor = road.AddComponent<SegmentGeneratorEditorBehavior>();
        BuildInfoData house = new BuildInfoData { buildName = "house", localScale = Vector3.one };
        editor.segmentGenerator = new SegmentSequence
        {
            chunks = new[] { TrackChunk.GetStraightChunk(40, null), TrackChunk.GetStraightChunk(24, null) },
            builds = new[] { new BuildGroupData { buildList = new[] { house } }, new BuildGroupData { buildList = new[] { house, house } } }
        };
        // Called after segmentGenerator is set, because the Chunks and Builds proxies read later
        // reflect that data.
        editor.CreateProxyGameObjects();
        return road;
    }

    [Fact]
    public void RoadModelIsBuiltChunkAfterChunkWithTheChosenBuildGroupAndSavedBack()
    {
        Materials();
        GameObject road = Road("road1", Root("Roads").transform, 1);
        RoadBakingTools tools = road.GetComponent<RoadBakingTools>();

        // Run twice: afterwards the model must hold only model1 and model2, so a rebuild replaces
        // the earlier model.
        tools.CreateRoadModel();
        tools.CreateRoadModel();

        Transform model = road.transform.Find("model");
        Assert.Equal(new[] { "model1", "model2" }, Enumerable.Range(0, model.childCount).Select(i => model.GetChild(i).name));
        // The second chunk's model starts at z = 40, where the 40-long first chunk ends, so chunks
        // are laid end to end.
        Assert.Equal(new Vector3(0, 0, 40), model.GetChild(1).position);
        Assert.Equal(4, model.GetComponentsInChildren<MeshRenderer>().Length);
        // Building the model leaves the Chunks proxies in place but inactive.
        Assert.False(road.transform.Find("Chunks").gameObject.activeSelf);
        DataSerializableProxyBehavior[] builds = road.transform.Find("Builds").GetComponent<DataSerializableArrayBehavior>().GetSortedProxies();
        // Only build group 1 gets its two houses as child objects; group 0 stays empty while
        // GetBuildGroupCount still reports both groups.
        Assert.Equal((0, 2, 2), (builds[0].transform.childCount, builds[1].transform.childCount, tools.GetBuildGroupCount()));

        // Saving removes the Chunks and Builds proxies and writes back into the SegmentSequence,
        // which keeps both chunks, both groups and group 1's two buildings.
        tools.SaveRoadModel();
        Assert.Null(road.transform.Find("Chunks"));
        Assert.Null(road.transform.Find("Builds"));
        SegmentSequence segment = (SegmentSequence)road.GetComponent<SegmentGeneratorEditorBehavior>().segmentGenerator;
        Assert.Equal((2, 2, 2), (segment.chunks.Length, segment.builds.Length, segment.builds[1].buildList.Length));
    }

    [Fact]
    public void BakingReceiverRecordsEachRoadsLightmapsByNameAndBuildId()
    {
        Materials();
        RoadBakingReceiver receiver = Root("Baking").AddComponent<RoadBakingReceiver>();
        // road1 appears twice, so the second copy with the same build id hits the duplicate check.
        foreach (string name in new[] { "road1", "road1", "road2" })
        {
            GameObject road = Road(name, receiver.transform, 1);
            road.GetComponent<RoadBakingTools>().CreateRoadModel();
            foreach (Renderer renderer in road.transform.GetComponentsInChildren<Renderer>())
            {
                // Renderers under build group 1's proxy get lightmap index 4 and the road's get 3;
                // the offset's last component tells road1 (0.25) from road2 (0.75).
                renderer.lightmapIndex = renderer.transform.parent.name == "1-BuildGroupData" ? 4 : 3;
                renderer.lightmapScaleOffset = new Vector4(0.5f, 0.5f, 0, name == "road1" ? 0.25f : 0.75f);
            }
        }

        // Reached through the static Instance, which this test expects to be the receiver added
        // above.
        RoadBakingReceiver.Instance.SaveData();

        // Saving removes every road object from under the receiver.
        Assert.Equal(0, receiver.transform.childCount);
        // The second road1 is reported through the error log instead of replacing the first.
        Assert.Contains("road1的第1个装饰已存在", errors.ToString());
        // The stored record must also survive serialization: four road entries at index 3, and two
        // build entries with one lightmap record each at index 4.
        RoadBakingData data = RoundTrip(receiver.GetRoadBakingData("road1", 1));
        Assert.Equal(new[] { 3, 3, 3, 3 }, data.roadBakingData.Select(d => d.lightmapIndex));
        Assert.Equal(new[] { 4, 4 }, data.buildBakingData.Select(b => Assert.Single(b.lightmapBakingData).lightmapIndex));
        Assert.True(new Vector4(0.5f, 0.5f, 0, 0.25f) == data.buildBakingData[0].lightmapBakingData[0].lightmapTilingOffset);
        Assert.True(new Vector4(0.5f, 0.5f, 0, 0.75f) == receiver.GetRoadBakingData("road2", 1).roadBakingData[0].lightmapTilingOffset);
        // No record exists for build id 0, so the lookup gives null.
        Assert.Null(receiver.GetRoadBakingData("road1", 0));

        // ClearData drops the stored records, so a lookup that worked above now gives null.
        receiver.ClearData();
        Assert.Null(receiver.GetRoadBakingData("road2", 1));
    }
}
