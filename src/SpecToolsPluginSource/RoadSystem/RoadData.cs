/*
 * Plain data records for road-system objects, each pairing public fields with a Serialize method
 * that passes every saved field by ref to a DataSerializer under a fixed string key. The same
 * method both writes into an empty serializer and reads back from one built from text, as
 * SegmentSequence.GetNextChunk does with TrackChunk, so the keys in each Serialize method define
 * the stored format. Most records hold a local position, rotation and scale. Several add a box
 * given by center and size, or a single int code.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds only a transform; unlike the other records here its rotation is a Vector3 rather than a
/// Quaternion, so its stored rotation has a different shape from theirs.
/// </summary>
public class CatchObstacleInfoData : IDataSerializable
{
	[DataSerializable]
	public Vector3 localPosition;

	[DataSerializable]
	public Vector3 localRotation;

	[DataSerializable]
	public Vector3 localScale;

	public void Serialize(DataSerializer dataSerializer)
	{
		// Each string is the key the value is stored under, so changing a key changes the stored
		// format for this record.
		dataSerializer.Serialize("localPosition", ref this.localPosition);
		dataSerializer.Serialize("localRotation", ref this.localRotation);
		dataSerializer.Serialize("localScale", ref this.localScale);
	}
}
/// <summary>
/// Transform plus a box given by center and size; StoryControlData and SwitchRoadModeData repeat
/// these same five fields and add one int each.
/// </summary>
public class TriggerTargetData : IDataSerializable
{
	[DataSerializable]
	public Vector3 localPosition;

	[DataSerializable]
	public Quaternion localRotation;

	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public Vector3 center;

	[DataSerializable]
	public Vector3 size;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref this.localPosition);
		dataSerializer.Serialize("localRotation", ref this.localRotation);
		dataSerializer.Serialize("localScale", ref this.localScale);
		dataSerializer.Serialize("center", ref this.center);
		dataSerializer.Serialize("size", ref this.size);
	}
}
/// <summary>
/// The only record here marked [Serializable], which lets Unity serialize its public fields on its
/// own path, apart from DataSerializer.
/// </summary>
[Serializable]
public class ObstacleMoreData : IDataSerializable
{
	/// <summary>
	/// An instance made with new starts with state 初始化 and type 显示 until data is read into it.
	/// </summary>
	[DataSerializable]
	public ObstacleMoreState state = ObstacleMoreState.初始化;

	[DataSerializable]
	public ObstacleMoreItemType type = ObstacleMoreItemType.显示;

	/// <summary>
	/// target is left out of both Serialize and SetData, so it must be assigned separately on each
	/// instance.
	/// </summary>
	public GameObject target;

	/// <summary>
	/// gapTime, Vec, time and str have no DataSerializable attribute, yet Serialize below still
	/// writes and reads them.
	/// </summary>
	public float gapTime;

	public Vector3 Vec;

	public float time;

	public string str;

	public void Serialize(DataSerializer dataSerializer)
	{
		// gapTime sits between state and type here, which differs from the declaration order; the
		// serialized layout follows this method, not the field order.
		dataSerializer.Serialize<ObstacleMoreState>("state", ref this.state);
		dataSerializer.Serialize("gapTime", ref this.gapTime);
		dataSerializer.Serialize<ObstacleMoreItemType>("type", ref this.type);
		dataSerializer.Serialize("Vec", ref this.Vec);
		dataSerializer.Serialize("time", ref this.time);
		dataSerializer.Serialize("str", ref this.str);
	}

	/// <summary>
	/// Copies every value Serialize handles from other, field by field, but leaves target
	/// untouched; other is read directly, so it must not be null.
	/// </summary>
	public void SetData(ObstacleMoreData other)
	{
		this.state = other.state;
		this.gapTime = other.gapTime;
		this.type = other.type;
		this.Vec = other.Vec;
		this.time = other.time;
		this.str = other.str;
	}
}
/// <summary>
/// Record with its own name, containerId and transform, a list of positions, spawn settings, fruit
/// settings and a list of spline points.
/// </summary>
public class PickupSpawnGroupData : IDataSerializable
{
	[DataSerializable]
	public string name;

	[DataSerializable]
	public int containerId;

	[DataSerializable]
	public Vector3 localPosition;

	[DataSerializable]
	public Quaternion localRotation;

	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public int spawnGroupType;

	[DataSerializable]
	public Vector3[] position;

	[DataSerializable]
	public int spawnType;

	[DataSerializable]
	public int spawnID;

	[DataSerializable]
	public float fruitRate;

	[DataSerializable]
	public bool isAllFruit;

	[DataSerializable]
	public int minFruitIndex;

	[DataSerializable]
	public int maxFruitIndex;

	[DataSerializable]
	public bool isTriggerCreate;

	[DataSerializable]
	public Vector3[] splinePointsPos;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("name", ref this.name);
		dataSerializer.Serialize("containerId", ref this.containerId);
		dataSerializer.Serialize("localPosition", ref this.localPosition);
		dataSerializer.Serialize("localRotation", ref this.localRotation);
		dataSerializer.Serialize("localScale", ref this.localScale);
		dataSerializer.Serialize("spawnGroupType", ref this.spawnGroupType);
		// position and splinePointsPos are passed by ref as whole arrays, so when reading, the
		// serializer can replace the array this record holds.
		dataSerializer.Serialize("position", ref this.position);
		dataSerializer.Serialize("spawnType", ref this.spawnType);
		dataSerializer.Serialize("spawnID", ref this.spawnID);
		dataSerializer.Serialize("fruitRate", ref this.fruitRate);
		dataSerializer.Serialize("isAllFruit", ref this.isAllFruit);
		dataSerializer.Serialize("minFruitIndex", ref this.minFruitIndex);
		dataSerializer.Serialize("maxFruitIndex", ref this.maxFruitIndex);
		dataSerializer.Serialize("isTriggerCreate", ref this.isTriggerCreate);
		dataSerializer.Serialize("splinePointsPos", ref this.splinePointsPos);
	}
}
/// <summary>
/// Transform plus a spawnID, duration and three settings that carry non-zero defaults.
/// </summary>
public class PropSpawnInfoData : IDataSerializable
{
	[DataSerializable]
	public Vector3 localPosition;

	[DataSerializable]
	public Quaternion localRotation;

	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public int spawnID;

	[DataSerializable]
	public float duration;

	/// <summary>
	/// colliderRadius, showRate and isShow start at 1, 1 and true for an instance made with new,
	/// which is the state a read begins from.
	/// </summary>
	[DataSerializable]
	public float colliderRadius = 1f;

	[DataSerializable]
	public float showRate = 1f;

	[DataSerializable]
	public bool isShow = true;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref this.localPosition);
		dataSerializer.Serialize("localRotation", ref this.localRotation);
		dataSerializer.Serialize("localScale", ref this.localScale);
		dataSerializer.Serialize("spawnID", ref this.spawnID);
		dataSerializer.Serialize("duration", ref this.duration);
		dataSerializer.Serialize("colliderRadius", ref this.colliderRadius);
		dataSerializer.Serialize("showRate", ref this.showRate);
		dataSerializer.Serialize("isShow", ref this.isShow);
	}
}
/// <summary>
/// Same transform and box layout as TriggerTargetData, with storyID written last.
/// </summary>
public class StoryControlData : IDataSerializable
{
	[DataSerializable]
	public Vector3 localPosition;

	[DataSerializable]
	public Quaternion localRotation;

	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public Vector3 center;

	[DataSerializable]
	public Vector3 size;

	[DataSerializable]
	public int storyID;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref this.localPosition);
		dataSerializer.Serialize("localRotation", ref this.localRotation);
		dataSerializer.Serialize("localScale", ref this.localScale);
		dataSerializer.Serialize("center", ref this.center);
		dataSerializer.Serialize("size", ref this.size);
		dataSerializer.Serialize("storyID", ref this.storyID);
	}
}
/// <summary>
/// Same transform and box layout again, with roadType kept as a plain int rather than an enum.
/// </summary>
public class SwitchRoadModeData : IDataSerializable
{
	[DataSerializable]
	public Vector3 localPosition;

	[DataSerializable]
	public Quaternion localRotation;

	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public Vector3 center;

	[DataSerializable]
	public Vector3 size;

	[DataSerializable]
	public int roadType;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref this.localPosition);
		dataSerializer.Serialize("localRotation", ref this.localRotation);
		dataSerializer.Serialize("localScale", ref this.localScale);
		dataSerializer.Serialize("center", ref this.center);
		dataSerializer.Serialize("size", ref this.size);
		dataSerializer.Serialize("roadType", ref this.roadType);
	}
}
/// <summary>
/// Uses a radius together with a center in place of a box size, plus an int type.
/// </summary>
public class TutorialShowData : IDataSerializable
{
	[DataSerializable]
	public Vector3 localPosition;

	[DataSerializable]
	public Quaternion localRotation;

	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public float radius;

	[DataSerializable]
	public Vector3 center;

	[DataSerializable]
	public int type;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref this.localPosition);
		dataSerializer.Serialize("localRotation", ref this.localRotation);
		dataSerializer.Serialize("localScale", ref this.localScale);
		dataSerializer.Serialize("radius", ref this.radius);
		dataSerializer.Serialize("center", ref this.center);
		dataSerializer.Serialize("type", ref this.type);
	}
}
