/*
 * Holds one animation clip setting, made up of a name, a playback speed that starts at 1 and an
 * int wrap mode, and passes all three to the serializer by key.
 */
using System;

//帧动画
[Serializable]
public class ObstacleAnimClipData : IDataSerializable
{
    [DataSerializable]
    public string name;
    [DataSerializable]
    public float  speed = 1.0f;
    [DataSerializable]
    public int    wrapMode;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("name"     , ref name);
        dataSerializer.Serialize("speed"    , ref speed);
        dataSerializer.Serialize("wrapMode" , ref wrapMode);
    }
}
