/*
 * Serializable record for a spline placed on a road: a local transform and collider box, arrays of
 * node positions and rotations, a speed and a trackId. Each field is written under a key equal to
 * its name.
 */
using UnityEngine;

public class RoadSplineData : IDataSerializable
{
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

    /// <summary>
    /// Positions and rotations are separate arrays, so node i pairs splineNodesPos[i] with
    /// splineNodesRot[i] by index.
    /// </summary>
    [DataSerializable]
    public Vector3[] splineNodesPos;
    [DataSerializable]
    public Quaternion[] splineNodesRot;
    [DataSerializable]
    public float speed;
	
	[DataSerializable]
    public int trackId;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);

        dataSerializer.Serialize("colliderCenter", ref colliderCenter);
        dataSerializer.Serialize("colliderSize", ref colliderSize);

        dataSerializer.Serialize("splineNodesPos", ref splineNodesPos);
        dataSerializer.Serialize("splineNodesRot", ref splineNodesRot);
        dataSerializer.Serialize("speed", ref speed);
        dataSerializer.Serialize("trackId", ref trackId);
    }
}
