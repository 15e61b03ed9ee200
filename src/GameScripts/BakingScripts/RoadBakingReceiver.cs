/*
 * Collects baked lightmap data from road objects placed under this object and keeps it in memory,
 * keyed by road name and build layout. SaveData consumes the children one by one. For each road it
 * reads the lightmap index and scale-offset of every MeshRenderer under "model", and of the
 * renderers in each child of the build chosen by the road's RoadBakingTools.buildId. It stores the
 * result as a RoadBakingData and then destroys the road. Stored entries are looked up by name and
 * buildId; a repeated pair is logged and skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadBakingReceiver : MonoBehaviour
{
    /// <summary>
    /// Singleton reference; the last object to run Awake replaces it.
    /// </summary>
    static RoadBakingReceiver instance = null;

    void Awake()
    {
        instance = this;
    }

    public static RoadBakingReceiver Instance
    {
        get
        {
            if (instance == null)
            {
                // Falls back to an object named "Baking" when no instance is set, for example
                // before Awake has run; returns null if no such object exists.
                if (GameObject.Find("Baking"))
                    instance = GameObject.Find("Baking").GetComponent<RoadBakingReceiver>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Maps each road name to its captured layouts, one entry per distinct buildId.
    /// </summary>
    public Dictionary<string, List<RoadBakingData>> roadBakingDic = new Dictionary<string, List<RoadBakingData>>();

    public void SaveData()
    {
        // Earlier results are dropped, so the dictionary holds only the roads processed in this
        // call.
        roadBakingDic.Clear();
        {
            // Always reads child 0; DestroyImmediate at the end of each pass removes it at once,
            // so the next pass sees the following road and the loop ends when none remain.
            while (transform.childCount > 0)
            {
                Transform road = transform.GetChild(0);
                string roadName = road.name;
                // Builds are indexed by buildId after sorting, so buildId must be below the proxy
                // count; for example, buildId 2 needs at least three builds.
                DataSerializableProxyBehavior[] builds = road.Find("Builds").GetComponent<DataSerializableArrayBehavior>().GetSortedProxies();
                RoadBakingTools roadBakingTool=road.GetComponent<RoadBakingTools>();

                List<RoadBakingData> list;
                RoadBakingData data;

                if (!roadBakingDic.ContainsKey(roadName))
                {
                    list = new List<RoadBakingData>();

                    data = new RoadBakingData();
                    data.buildId = roadBakingTool.buildId;
                    data.roadBakingData = GetRoadBakingData(road);
                    data.buildBakingData = GetBuildBakingData(builds[roadBakingTool.buildId].transform);
                    list.Add(data);

                    roadBakingDic[roadName] = list;
                }
                else
                {
                    list = roadBakingDic[roadName];

                    if (!CheckBakingExist(list, roadBakingTool.buildId))
                    {
                        data = new RoadBakingData();
                        data.buildId = roadBakingTool.buildId;
                        data.roadBakingData = GetRoadBakingData(road);
                        data.buildBakingData = GetBuildBakingData(builds[roadBakingTool.buildId].transform);
                        list.Add(data);
                    }
                    else
                    {
                        // A second road with the same name and buildId is reported and its data
                        // discarded, but the object is still destroyed below.
                        Debug.LogError(roadName + "的第"+roadBakingTool.buildId+"个装饰已存在，忽略");
                    }
                }

                // The road is destroyed whether or not its data was kept.
                DestroyImmediate(road.gameObject);
            }

        }

    }

    public void ClearData()
    { 
        roadBakingDic.Clear();
    }

    /// <summary>
    /// Linear scan that returns true when any stored layout for the road already uses this buildId.
    /// </summary>
    bool CheckBakingExist(List<RoadBakingData> list,int buildId)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].buildId == buildId)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// One record per MeshRenderer under the child "model", in GetComponentsInChildren order, so an
    /// array index matches a renderer only while that hierarchy stays the same.
    /// </summary>
    LightmapBakingData[] GetRoadBakingData(Transform road)
    { 
        MeshRenderer[] mrs= road.Find("model").GetComponentsInChildren<MeshRenderer>();
        if (mrs != null)
        {
            LightmapBakingData[] roadBakingData = new LightmapBakingData[mrs.Length];
            for (int j = 0; j < mrs.Length; ++j)
            {
                roadBakingData[j] = new LightmapBakingData();
                roadBakingData[j].lightmapIndex = mrs[j].lightmapIndex;
                roadBakingData[j].lightmapTilingOffset = mrs[j].lightmapScaleOffset;
            }
            
            return roadBakingData;
        }

        return null;
    }

    /// <summary>
    /// Produces one group for each direct child of the build that has at least one renderer.
    /// Children without renderers are skipped, so group positions need not equal child indices. For
    /// example, children A (2 renderers), B (none) and C (1) give two groups, of lengths 2 and 1.
    /// </summary>
    LightmapBakingArrayData[] GetBuildBakingData(Transform build)
    {
        List<LightmapBakingArrayData> buildBakingDatas = new List<LightmapBakingArrayData>();
        int buildChildCount=build.childCount;
        if (buildChildCount > 0)
        {
            for (int i = 0; i < buildChildCount; ++i)
            {
                Transform child = build.GetChild(i);
                Renderer[] rs = child.GetComponentsInChildren<Renderer>();
                if (rs != null && rs.Length > 0)
                {
                    LightmapBakingArrayData buildData = new LightmapBakingArrayData();
                    buildData.lightmapBakingData = new LightmapBakingData[rs.Length];
                    for (int j = 0; j < rs.Length; ++j)
                    {
                        buildData.lightmapBakingData[j] = new LightmapBakingData();
                        buildData.lightmapBakingData[j].lightmapIndex = rs[j].lightmapIndex;
                        buildData.lightmapBakingData[j].lightmapTilingOffset = rs[j].lightmapScaleOffset;
                    }
                    buildBakingDatas.Add(buildData);
                }
            }
        }

        // Returns an empty array, not null, when the build has no children.
        return buildBakingDatas.ToArray();
    }

    /// <summary>
    /// Returns null when the road name is unknown or when no stored layout has this buildId.
    /// </summary>
    public RoadBakingData GetRoadBakingData(string roadName,int buildId)
    {
        if (roadBakingDic.ContainsKey(roadName))
        {
            List<RoadBakingData> list = roadBakingDic[roadName];
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].buildId == buildId)
                {
                    return list[i];
                }
            }
        }

        return null;
    }
}
