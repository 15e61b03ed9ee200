/*
 * Per-track-type settings edited in the inspector: the materials to use, plus pixel rectangles and
 * repeat lengths that locate each surface (floor, wall top, cave, hill, big cave, road shoulders)
 * in a shared texture. TrackMaterialFactory collects these components from its children by type,
 * and TrackGenerator reads WAYPOINT_INTERPOLATION_RESOLUTION from them when it initializes chunks.
 * DynamicMaterial is an empty hook that subclasses override to animate their material.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class TrackMaterial : MonoBehaviour
{
    /// <summary>
    /// Key used by TrackMaterialFactory; only one child per type is registered there.
    /// </summary>
    public TrackMaterialType type;
    //地面方砖
    public Material material;
    //湖与墙壁
    public Material otherMaterial;
    //野外赛道
    public bool isOpenRoadMaterial;
    //左侧赛道路肩
    public RoadShoulderTextureAttribute[] leftRoadShoulder;
    //右侧赛道赛道路肩
    public RoadShoulderTextureAttribute[] rightRoadShoulder;

    /// <summary>
    /// Passed by TrackGenerator to the Init of each chunk of this type.
    /// </summary>
    public int WAYPOINT_INTERPOLATION_RESOLUTION = 8;
    
    public float RIVER_MESH_WIDTH=2f;//常量 墙上面的边宽
    //野外赛道贴图尺寸
    public float TextureWidth=1024f; // x
    public float TextureHeight=1024f; // y

    //赛道贴图
    public Rect FloorTextureRect = new Rect(0, 32f, 512f, 64f);
    public float FloorTextureLen=32f; // y
    
    //墙上边的一条
    public Rect WallTextureRect = new Rect(0, 257f, 254f, 256f);
    public float WallTextureLen=128f; // y			
    public float WallTextureMinHeight=200f; // x


    //荒野里的隧道
    public Rect CaveTextureRect = new Rect(0, 160f, 512f, 64f);
    public float CaveTextureLen=32f; // y
    public float CaveTextureWall=0.25f;//隧道荒野与隧道墙的宽度占比

    
    //荒野里的墙上的小山
    public Rect HillTextureRect = new Rect(257f, 273f, 254f, 94f);
    public float HillTextureLen=128f; // y			
    public float HillTextureMinHeight=200f; // x

    
    //贴图9.大的隧道
    public Rect BigCaveTextureRect = new Rect(0, 160f, 512f, 64f);
    public float BigCaveTextureLen=32f; // y
    public float BigCaveTextureWall=0.25f; // 隧道墙的长度

    public virtual void DynamicMaterial()
    {
    }
}

[Serializable]
public class RoadShoulderTextureAttribute
{
    public Rect textureRect;

    public float textureLen = 32f;
    public float shoulderWidth;
    public float angle = 0;
    public bool isFlipX = false;
    public bool isFlipY = false;
}
