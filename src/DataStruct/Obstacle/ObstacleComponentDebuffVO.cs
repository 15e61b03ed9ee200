/*
 * Holds an obstacle's debuff settings: a lifetime and add and remove speeds, a min, max and
 * current value (0, 100 and 50 by default), an ObstacleDebuffType, another object's id and remove
 * distance, and an int id list. Serialize passes every field by key, and SetData copies another
 * instance field by field.
 */
using System;
using UnityEngine;

[Serializable]
public class ObstacleComponentDebuffVO : IDataSerializable
{
    [DataSerializable]
    public float debuffLifeTime = 2.0f;

    [DataSerializable]
    public float debuffAddSpeed = 1.0f;					
    [DataSerializable]
    public float debuffRemoveSpeed = 1.0f;					

    [DataSerializable]
    public float debuffMin = 0.0f;					
    [DataSerializable]
    public float debuffMax = 100.0f;					
    [DataSerializable]
    public float debuffCurr = 50.0f;					

    //DEBUFF
    [DataSerializable]
    public ObstacleDebuffType debuffType = ObstacleDebuffType.NPC;
    [DataSerializable]
    public int   debuffOtherId = 1;
    [DataSerializable]
    public int   debuffOtherRemoveDistance = 48;
    /// <summary>
    /// The list starts as an empty array, not null, so reading its Length in SetData works when
    /// other is a fresh instance.
    /// </summary>
    [DataSerializable]
    public int[] debuffSeflLiveIdList = new int[0] { };

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("debuffLifeTime"  , ref debuffLifeTime);
        dataSerializer.Serialize("debuffAddSpeed"  , ref debuffAddSpeed);
        dataSerializer.Serialize("debuffRemoveSpeed"  , ref debuffRemoveSpeed);
        dataSerializer.Serialize("debuffMin"  , ref debuffMin);
        dataSerializer.Serialize("debuffMax"  , ref debuffMax);
        dataSerializer.Serialize("debuffCurr"  , ref debuffCurr);
        dataSerializer.Serialize("debuffType"  , ref debuffType);
        dataSerializer.Serialize("debuffOtherId"  , ref debuffOtherId);
        dataSerializer.Serialize("debuffOtherRemoveDistance"  , ref debuffOtherRemoveDistance);
        dataSerializer.Serialize("debuffSeflLiveIdList"  , ref debuffSeflLiveIdList);
    }

    public void SetData(ObstacleComponentDebuffVO other)
    {
        this.debuffLifeTime = other.debuffLifeTime;
		this.debuffAddSpeed = other.debuffAddSpeed ;					
		this.debuffRemoveSpeed = other.debuffRemoveSpeed	;				
							
		this.debuffMin = other.debuffMin;					
		this.debuffMax = other.debuffMax;						
		this.debuffCurr = other.debuffCurr;					
								
    	//DEBUFF				
		this.debuffType = other.debuffType ;					
		this.debuffOtherId = other.debuffOtherId ;
		this.debuffOtherRemoveDistance = other.debuffOtherRemoveDistance ;
        // The list is copied into a newly allocated array of the same length, so later edits to
        // other's elements do not show up here; a null list in other makes the Length read throw a
        // NullReferenceException.
        this.debuffSeflLiveIdList = new int[other.debuffSeflLiveIdList.Length];
        for (int i = 0; i < debuffSeflLiveIdList.Length; i++)
        {
            this.debuffSeflLiveIdList[i] = other.debuffSeflLiveIdList[i];
        }
    }
};
