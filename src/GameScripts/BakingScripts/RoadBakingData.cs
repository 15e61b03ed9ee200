/*
 * Serializable records of baked lightmap placement. Each LightmapBakingData holds one renderer's
 * lightmap index and scale-offset, and LightmapBakingArrayData groups those records for one
 * object. RoadBakingData combines the records for a road model's renderers with per-object groups
 * for one build layout, identified by buildId. Each Serialize method handles its fields under keys
 * equal to the field names and passes the default factories for the array elements.
 */
using UnityEngine;

/// <summary>
/// 烘焙数据
/// </summary>
public class LightmapBakingArrayData : IDataSerializable
{
	[DataSerializable]
	public LightmapBakingData[] lightmapBakingData;
	
	public void Serialize(DataSerializer dataSerializer)
	{
		//烘焙数据默认
        dataSerializer.Serialize<LightmapBakingData>("lightmapBakingData", ref lightmapBakingData, DefaultDataSerializableFactory<LightmapBakingData>.Instance);
	}
}

/// <summary>
/// 烘焙数据
/// </summary>
public class LightmapBakingData : IDataSerializable
{
	[DataSerializable]
	public int lightmapIndex;
	
	[DataSerializable]
	public Vector4 lightmapTilingOffset;
	
	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("lightmapIndex", ref lightmapIndex);
		// lightmapTilingOffset holds a renderer's lightmapScaleOffset as captured by
		// RoadBakingReceiver.
		dataSerializer.Serialize("lightmapTilingOffset", ref lightmapTilingOffset);
	}
}

/// <summary>
/// 所有烘焙数据
/// </summary>
public class RoadBakingData : IDataSerializable
{
	[DataSerializable]
	public int buildId; //第几个build
	
	[DataSerializable]
	public LightmapBakingData[] roadBakingData;
	
	[DataSerializable]
	public LightmapBakingArrayData[] buildBakingData;
	
	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("buildId", ref buildId);
		dataSerializer.Serialize<LightmapBakingData>("roadBakingData", ref roadBakingData, DefaultDataSerializableFactory<LightmapBakingData>.Instance);
		dataSerializer.Serialize<LightmapBakingArrayData>("buildBakingData", ref buildBakingData, DefaultDataSerializableFactory<LightmapBakingArrayData>.Instance);
	}
}
