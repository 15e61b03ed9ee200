using System;
using UnityEngine;

[ExecuteInEditMode]
public class TrackMaterial : MonoBehaviour
{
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

    public int WAYPOINT_INTERPOLATION_RESOLUTION = 8;
    
    public float RIVER_MESH_WIDTH=(float)2.0;//常量 墙上面的边宽
    //野外赛道贴图尺寸
    public float TextureWidth=(float)1024.0; // x
    public float TextureHeight=(float)1024.0; // y

    //赛道贴图
    public Rect FloorTextureRect = new Rect(0, 32f, 512f, 64f);
    public float FloorTextureLen=(float)32.0; // y
    
    //墙上边的一条
    public Rect WallTextureRect = new Rect(0, 257f, 254f, 256f);
    public float WallTextureLen=(float)128.0; // y			
    public float WallTextureMinHeight=(float)200.0; // x


    //荒野里的隧道
    public Rect CaveTextureRect = new Rect(0, 160f, 512f, 64f);
    public float CaveTextureLen=(float)32.0; // y
    public float CaveTextureWall=(float)0.25;//隧道荒野与隧道墙的宽度占比

    
    //荒野里的墙上的小山
    public Rect HillTextureRect = new Rect(257f, 273f, 254f, 94f);
    public float HillTextureLen=(float)128.0; // y			
    public float HillTextureMinHeight=(float)200.0; // x

    
    //贴图9.大的隧道
    public Rect BigCaveTextureRect = new Rect(0, 160f, 512f, 64f);
    public float BigCaveTextureLen=(float)32.0; // y
    public float BigCaveTextureWall=(float)0.25; // 隧道墙的长度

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
