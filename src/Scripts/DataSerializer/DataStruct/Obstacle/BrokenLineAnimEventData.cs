/*
 * Holds one animation event: a type code whose values the comment below lists, an animation name,
 * speed and loop flag, a move speed and an isExpend flag. Serialize passes all six fields under
 * their names, in the order they are declared.
 */
using UnityEngine;

public class BrokenLineAnimEventData : IDataSerializable
{
    //0=平台播放一次动画,1=平台upDown动画，2=npc播放一次动画=3=npc播放upDown动画
    [DataSerializable]
    public int type;
    [DataSerializable]
    public string animName;//播放的动画名称
    [DataSerializable]
    public float animSpeed;//动画播放速度
    [DataSerializable]
    public bool loop;//动画是否循环播放

    [DataSerializable]
    public float moveSpeed; //抛物线速度
    [DataSerializable]
    public bool isExpend;
    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("type", ref type);
        dataSerializer.Serialize("animName", ref animName);
        dataSerializer.Serialize("animSpeed", ref animSpeed);
        dataSerializer.Serialize("loop", ref loop);
        dataSerializer.Serialize("moveSpeed", ref moveSpeed);
        dataSerializer.Serialize("isExpend", ref isExpend);
    }
}
