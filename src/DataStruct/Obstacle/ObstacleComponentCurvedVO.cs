/*
 * Holds a curve setting for an obstacle component: an on flag, a Vector2 target, a distance and a
 * duration, each with an inspector label for the editor. Serialize passes all four by key, and
 * SetData copies another instance's values into this one.
 */
using System;
using UnityEngine;

[Serializable]
public class ObstacleComponentCurvedVO : IDataSerializable
{
    [DataSerializable]
    [HowinInspectorLabel("是否弯曲")]
    public bool    isOpen       = true;
    [DataSerializable]
    [HowinInspectorLabel("弯曲目标")]
    public Vector2 target    = Vector2.zero;
    [DataSerializable]
    [HowinInspectorLabel("弯曲距离")]
    public float distance     = 100.0f;
    [DataSerializable]
    [HowinInspectorLabel("动画时间")]
    public float duration     = 2.0f;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("isOpen"     , ref isOpen);
        dataSerializer.Serialize("target"     , ref target);
        dataSerializer.Serialize("distance"   , ref distance);
        dataSerializer.Serialize("duration"   , ref duration);
    }

	public void SetData(ObstacleComponentCurvedVO other)
	{
        this.isOpen         = other.isOpen      ;
        // Set writes into this instance's own Vector2 field, which gives the same values as
        // assigning other.target.
        this.target.Set(other.target.x, other.target.y);
        this.distance       = other.distance    ;
        this.duration       = other.duration    ;
	}
};
