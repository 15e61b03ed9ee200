/*
 * Serializable record for a road-change volume: an integer swipeDir, a local transform with
 * Quaternion rotation, and a collider centre and size. Each field is written under a key equal to
 * its name.
 */
using UnityEngine;

public class RoadChangeData : IDataSerializable
{

    [DataSerializable]
    public int swipeDir;

    [DataSerializable]
    public Vector3 localPosition;
    [DataSerializable]
    public Quaternion localRotation;
    [DataSerializable]
    public Vector3 localScale;

    [DataSerializable]
    public Vector3 colliderCenter;
    [DataSerializable]
    public Vector3 colliderSize;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("swipeDir", ref swipeDir);
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);

        dataSerializer.Serialize("colliderCenter", ref colliderCenter);
        dataSerializer.Serialize("colliderSize", ref colliderSize);
    }
}
