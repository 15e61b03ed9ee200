/*
 * Serializable description of one placed build object and its motion settings. BuildInfoData holds
 * a name and a local position, rotation and scale, plus a nested BuildComponentInfoData. The
 * nested record carries move and rotate type codes, a target vector, speed, acceration, an
 * activation distance and an animation clip record. Each Serialize method uses keys equal to the
 * field names.
 */
using UnityEngine;

public class BuildInfoData : IDataSerializable {

    [DataSerializable]
    public string buildName;
    [DataSerializable]
    public Vector3 localPosition;
    /// <summary>
    /// Rotation is stored as a Vector3, unlike the Quaternion rotations in the trigger and collider
    /// records.
    /// </summary>
    [DataSerializable]
    public Vector3 localRotation;
    [DataSerializable]
    public Vector3 localScale;

    [DataSerializable]
    public BuildComponentInfoData buildCompInfo;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("buildName", ref buildName);
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);

        // The nested record is passed together with the default factory for its type.
        dataSerializer.Serialize<BuildComponentInfoData>("buildCompInfo", ref buildCompInfo, DefaultDataSerializableFactory<BuildComponentInfoData>.Instance);

    }
}

public class BuildComponentInfoData : IDataSerializable 
{
    /// <summary>
    /// Move and rotate kinds are stored as plain integers.
    /// </summary>
    [DataSerializable]
    public int moveType;
    [DataSerializable]
    public int rotateType;

    [DataSerializable]
    public Vector3 target;
    [DataSerializable]
    public float speed;
    [DataSerializable]
    public float acceration;
    [DataSerializable]
    public float activeDis;
    [DataSerializable]
    public ObstacleAnimClipData animClip;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("moveType", ref moveType);
        dataSerializer.Serialize("rotateType", ref rotateType);

        dataSerializer.Serialize("target", ref target);
        dataSerializer.Serialize("speed", ref speed);
        dataSerializer.Serialize("acceration", ref acceration);
        dataSerializer.Serialize("activeDis", ref activeDis);

        // The animation clip is a nested record serialized through its own default factory.
        dataSerializer.Serialize<ObstacleAnimClipData>("animClip", ref animClip, DefaultDataSerializableFactory<ObstacleAnimClipData>.Instance);
    }
}
