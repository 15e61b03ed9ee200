/// <summary>
/// 关键动画属性
/// 编辑器使用
/// </summary>
public class KeyframeAnimAttributeData : IDataSerializable
{
    [DataSerializable]
    public int keyframeAnimType;

    [DataSerializable]
    public int keyframe;
    [DataSerializable]
    public int totalFrame;
    [DataSerializable]
    public float time;

    /// <summary>
    /// Two separate animation name strings are kept, each under its own key, and both start null in
    /// a new instance.
    /// </summary>
    [DataSerializable]
    public string runAnimName;              //动画名称
    [DataSerializable]
    public string keyframeAnimName;         //动画名称

    [DataSerializable]
    public float playerSpeed;				//动作的速度	
    [DataSerializable]
    public int wayPointIndex;				//轨道的点
    [DataSerializable]
    public float deltaDistance;				//和轨道点的距离
    /// <summary>
    /// position is a Unity Vector3 kept alongside the waypoint index and distance, each under its
    /// own key.
    /// </summary>
    [DataSerializable]
    public UnityEngine.Vector3 position;

    /// <summary>
    /// Passes all ten fields to the serializer by ref, under keys equal to their names and in the
    /// order they are declared.
    /// </summary>
    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("keyframeAnimType", ref keyframeAnimType);
        dataSerializer.Serialize("keyframe", ref keyframe);
        dataSerializer.Serialize("totalFrame", ref totalFrame);
        dataSerializer.Serialize("time", ref time);
        dataSerializer.Serialize("runAnimName", ref runAnimName);
        dataSerializer.Serialize("keyframeAnimName", ref keyframeAnimName);

        dataSerializer.Serialize("playerSpeed", ref  playerSpeed);
        dataSerializer.Serialize("wayPointIndex", ref wayPointIndex);
        dataSerializer.Serialize("deltaDistance", ref deltaDistance);
        dataSerializer.Serialize("position", ref position);
    }
}
