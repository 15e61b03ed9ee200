/*
 * Keeps a building group's data and its scene children in step. TransBuildGroup fetches the data
 * from the object's DataSerializableProxyBehavior; the other two methods dereference
 * buildGroupData and throw if it is null. DeserializeBulids rebuilds one child per buildList
 * entry, and SerializeBuilds writes the children's names and local transforms back as a new list.
 * The builds map links each child to the entry it came from, so saving updates that entry instead
 * of starting a blank one.
 */
using UnityEngine;
using System.Collections.Generic;

// 建筑组: 每个建筑一个子物体
public class BuildGroup : MonoBehaviour
{
    public BuildGroupData buildGroupData;

    Dictionary<Transform, BuildInfoData> builds = new Dictionary<Transform, BuildInfoData>();

    public void TransBuildGroup()
    {
        buildGroupData = (BuildGroupData)GetComponent<DataSerializableProxyBehavior>().dataSerializable;
    }

    public void DeserializeBulids()
    {
        // Children are destroyed from the last index down; DestroyImmediate removes each one at
        // once, so counting up would skip every other child.
        for (int i = transform.childCount - 1; i >= 0; --i)
            DestroyImmediate(transform.GetChild(i).gameObject);
        builds.Clear();

        if (buildGroupData.buildList == null) return;
        foreach (BuildInfoData info in buildGroupData.buildList)
        {
            GameObject build = new GameObject(info.buildName);
            build.transform.parent = transform;
            build.transform.localPosition = info.localPosition;
            // Rotation is stored as Euler angles in degrees.
            build.transform.localRotation = Quaternion.Euler(info.localRotation);
            build.transform.localScale = info.localScale;
            build.AddComponent<MeshRenderer>();
            builds[build.transform] = info;
        }
    }

    public void SerializeBuilds()
    {
        BuildInfoData[] buildList = new BuildInfoData[transform.childCount];
        for (int i = 0; i < buildList.Length; ++i)
        {
            Transform build = transform.GetChild(i);
            BuildInfoData info;
            // A child that DeserializeBulids did not make, such as one added by hand, gets a new
            // entry; entries follow the order of the hierarchy.
            if (!builds.TryGetValue(build, out info)) info = new BuildInfoData();
            info.buildName = build.name;
            info.localPosition = build.localPosition;
            info.localRotation = build.localRotation.eulerAngles;
            info.localScale = build.localScale;
            buildList[i] = info;
        }
        buildGroupData.buildList = buildList;
    }
}
