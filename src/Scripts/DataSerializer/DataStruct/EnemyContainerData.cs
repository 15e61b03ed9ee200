/// <summary>
/// Stores one enemy container's local position, rotation and scale, its containerID and
/// activeDistance, and a keep duration, distance and speed. Serialize passes each field to the
/// DataSerializer by ref under a key equal to its field name.
/// </summary>
public class EnemyContainerData : IDataSerializable
{
    [DataSerializable]
    public UnityEngine.Vector3    localPosition;
    [DataSerializable]
    public UnityEngine.Quaternion localRotation;
    [DataSerializable]
    public UnityEngine.Vector3    localScale;
    [DataSerializable]
    public int                    containerID;
    [DataSerializable]
    public float                  activeDistance;

    /// <summary>
    /// These three fields share their names and keys with the keep fields of EnemyControlData.
    /// </summary>
    [DataSerializable]
    public float                  keepDuration;
    [DataSerializable]
    public float                  keepDistance;
    [DataSerializable]
    public float                  keepSpeed;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition"  , ref localPosition);
        dataSerializer.Serialize("localRotation"  , ref localRotation);
        dataSerializer.Serialize("localScale"     , ref localScale);
        dataSerializer.Serialize("containerID"    , ref containerID);
        dataSerializer.Serialize("activeDistance" , ref activeDistance);


        dataSerializer.Serialize("keepDuration", ref keepDuration);
        dataSerializer.Serialize("keepDistance", ref keepDistance);
        dataSerializer.Serialize("keepSpeed", ref keepSpeed);
    }
}
