/*
 * Holds the settings for one animation target of an obstacle: show flags, a clip name, speed and
 * WrapMode, and an optional move and rotation, each with its own vector and time. Serialize passes
 * the marked fields under their names in three groups, and SetData copies those same fields from
 * another instance.
 */
using System;
using UnityEngine;

[Serializable]
public class ObstacleMultiAnimData : IDataSerializable
{
    /// <summary>
    /// animTarget and anim carry no DataSerializable mark and appear in neither Serialize nor
    /// SetData, so neither method passes them to the serializer or copies them.
    /// </summary>
    public GameObject animTarget;
    public Animation  anim;
    [DataSerializable]
    public Vector3    animTargetPos;
    [DataSerializable]
    public bool     isActive    = false;
    [DataSerializable]
    public float      nextTime    = 0.2f;
    [DataSerializable]
    public bool     defShow     = true;
    [DataSerializable]
    public bool     activeShow  = true;
    [DataSerializable]
    public string   animName    = "";
    [DataSerializable]
    public float      speed       = 1.0f;
    [DataSerializable]
    public WrapMode wrapMode    = WrapMode.Once;

    /// <summary>
    /// The move group and the rotation group below each pair a flag with a Vector3 and a time, and
    /// both default to a zero vector and 0.8.
    /// </summary>
    [DataSerializable]
    public bool     isMove      = false;
    [DataSerializable]
    public Vector3    moveVec     = Vector3.zero;
    [DataSerializable]
    public float      moveTime    = 0.8f;

    [DataSerializable]
    public bool     isRot       = false;
    [DataSerializable]
    public Vector3    rotVec      = Vector3.zero;
    [DataSerializable]
    public float      rotTime     = 0.8f;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("animTargetPos"  , ref animTargetPos);
        dataSerializer.Serialize("isActive"  , ref isActive);
        dataSerializer.Serialize("nextTime"  , ref nextTime);
        dataSerializer.Serialize("defShow"  , ref defShow);
        dataSerializer.Serialize("activeShow"  , ref activeShow);
        dataSerializer.Serialize("animName"  , ref animName);
        dataSerializer.Serialize("speed"  , ref speed);
        dataSerializer.Serialize("wrapMode"  , ref wrapMode);

        dataSerializer.Serialize("isMove"  , ref isMove);
        dataSerializer.Serialize("moveVec"  , ref moveVec);
        dataSerializer.Serialize("moveTime"  , ref moveTime);

        dataSerializer.Serialize("isRot"  , ref isRot);
        dataSerializer.Serialize("rotVec"  , ref rotVec);
        dataSerializer.Serialize("rotTime"  , ref rotTime);
    }

	/// <summary>
	/// Vector3 values are copied by value, and the animName string reference is shared, which is
	/// fine because strings are immutable; animTarget and anim on this instance stay as they were.
	/// </summary>
	public void SetData(ObstacleMultiAnimData other)
	{
        this.animTargetPos  = other.animTargetPos;

		this.isActive       = other.isActive     ;				
		this.nextTime       = other.nextTime     ;				
		this.defShow        = other.defShow      ;				
		this.activeShow     = other.activeShow   ;				
		this.animName       = other.animName     ;				
		this.speed          = other.speed        ;				
		this.wrapMode       = other.wrapMode     ;				
								                
		this.isMove         = other.isMove       ;				
		this.moveVec        = other.moveVec      ;				
		this.moveTime       = other.moveTime     ;				
								                
		this.isRot          = other.isRot        ;				
		this.rotVec         = other.rotVec       ;				
		this.rotTime        = other.rotTime      ;						
	}
};
