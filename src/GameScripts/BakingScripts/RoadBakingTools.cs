/*
 * Editor helpers that prepare a road for lightmap baking. CreateRoadModel saves and recreates the
 * proxy objects of the child SegmentGeneratorEditorBehavior and rebuilds a "model" child with one
 * object per generated chunk. It then hides the "Chunks" object and asks the build chosen by
 * buildId to rebuild its objects. SaveRoadModel re-enables "Chunks", saves the proxies and removes
 * them. CreateSegment lays the chunks end to end, each one starting where the previous chunk's
 * last waypoint ends.
 */
using UnityEngine;

public class RoadBakingTools : MonoBehaviour {

	/// <summary>
	/// Index into the sorted build proxies under "Builds"; RoadBakingReceiver also uses it as the
	/// key for the baked data.
	/// </summary>
	public int buildId;

    public void CreateRoadModel()
    { 
        SegmentGeneratorEditorBehavior segmentGeneratorEditor= GetComponentInChildren<SegmentGeneratorEditorBehavior>();
        
        segmentGeneratorEditor.SaveProxyGameObjects(true);
        segmentGeneratorEditor.CreateProxyGameObjects();
        
        Transform model = segmentGeneratorEditor.transform.Find("model");
        // Any earlier model is removed first, so repeated calls do not stack copies.
        if (model)
        {
            DestroyImmediate(model.gameObject);
        }

        model = new GameObject("model").transform;
        model.parent = segmentGeneratorEditor.transform;
        model.localPosition = Vector3.zero;
        model.localRotation = Quaternion.identity;
        model.localScale = Vector3.one;
        CreateSegment(segmentGeneratorEditor.segmentGenerator, model);

        segmentGeneratorEditor.transform.Find("Chunks").gameObject.SetActive(false);

        DataSerializableProxyBehavior[] builds = transform.Find("Builds").GetComponent<DataSerializableArrayBehavior>().GetSortedProxies();
        // The build is rebuilt by sending "DeserializeBulids" by name to its BuildGroup component.
        builds[buildId].GetComponent("BuildGroup").SendMessage("DeserializeBulids");
    }

    public void SaveRoadModel()
    {
        SegmentGeneratorEditorBehavior segmentGeneratorEditor = GetComponentInChildren<SegmentGeneratorEditorBehavior>();
        segmentGeneratorEditor.transform.Find("Chunks").gameObject.SetActive(true);

        segmentGeneratorEditor.SaveProxyGameObjects(true);
       
        segmentGeneratorEditor.RemoveProxyGameObjects();
    }

    public int GetBuildGroupCount()
    {
        // Looks for the generator on this object itself, unlike the other methods, which search
        // the children.
        SegmentGeneratorEditorBehavior segmentGeneratorEditor = GetComponent<SegmentGeneratorEditorBehavior>();

        // Only a SegmentSequence has builds; any other generator, or a null builds array, gives 0.
        if (segmentGeneratorEditor.segmentGenerator is SegmentSequence)
        {
            BuildGroupData[] builds=((SegmentSequence)segmentGeneratorEditor.segmentGenerator).builds;
            if(builds!=null)
            {
                return builds.Length;
            }
        }

        return 0;
    }

    public static void CreateSegment(Segment segment, Transform parent)
    {
        segment.Init(0);
        // Counter used for chunk object names; the first chunk becomes model1.
        int currChunkList = 0;
        TrackChunk lastChunk = null;
        Vector3 startPosition = Vector3.zero;
        Quaternion startRotation = Quaternion.identity;
        // Stops at the first null chunk, or the first chunk with fewer than two waypoints, and
        // logs an error; chunks created before that point stay in place.
        while (segment.HasNextChunk())
        {
            TrackChunk chunk = segment.GetNextChunk();
            if (chunk == null)
            {
                Debug.LogError("Segment generator returned a null chunk!!");
                return;
            }

            if (chunk.waypoints.Length < 2)
            {
                Debug.LogError("Chunk waypoints length < 2");
                return;
            }
            // The interpolation resolution comes from the chunk's track material, so
            // TrackMaterialFactory.Instance must exist.
            int interpolationResolution = TrackMaterialFactory.Instance.GetMaterial(chunk.trackType).WAYPOINT_INTERPOLATION_RESOLUTION;
            chunk.Init(interpolationResolution);
            chunk.segment = segment;
            // The first chunk sits at the parent's origin with identity rotation. Each later chunk
            // starts at the previous chunk's last waypoint, transformed by that chunk's start
            // pose, and faces along its forward direction with world up.
            if (lastChunk != null)
            {
                TrackWaypoint lastWaypoint = lastChunk.LastWaypoint();
                lastWaypoint.Transform(startPosition, startRotation);
                startPosition = lastWaypoint.position;
                startRotation = Quaternion.LookRotation(lastWaypoint.forward, Vector3.up);
            }

            Transform modelObj = CreateModelObject(parent,++currChunkList, startPosition, startRotation);
            
            TrackChunkBehavior behavior = modelObj.gameObject.AddComponent<TrackChunkBehavior>();
            // Builds the chunk's geometry with the default point generator.
            behavior.Init(chunk, TrackPointGeneratorFactory.GetGenerator(TrackPointGeneratorType.Default), null, modelObj.gameObject);
  
            lastChunk = chunk;

		}
	}
	
	/// <summary>
    /// 创建出child
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    static Transform CreateModelObject(Transform parent,int id, Vector3 position, Quaternion rotation)
    {
        Transform modelTransform = new GameObject("model" + id).transform;
        modelTransform.parent = parent;
        modelTransform.localPosition = position;
        modelTransform.localRotation = rotation;
        modelTransform.localScale = Vector3.one;

        return modelTransform;
    }
}
