/*
 * Holds a single activeTime value, 2 by default, which is serialized under its name and copied
 * over by SetData.
 */
using System;

[Serializable]
public class ObstacleMultiAnimTriggerData : IDataSerializable
{
    [DataSerializable]
    public float activeTime = 2.0f;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("activeTime"  , ref activeTime);
    }

	public void SetData(ObstacleMultiAnimTriggerData other)
	{
		this.activeTime = other.activeTime ;
	}
};
