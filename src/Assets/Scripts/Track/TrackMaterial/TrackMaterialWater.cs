using UnityEngine;


public class TrackMaterialWater : TrackMaterial {

    public float WaterTextureLen = (float)64.0; // y
    public float WaterTextureWidth = (float)64.0; // x
    public Vector2 WaterSpeed = new Vector2(0.1f, 0.05f);

    public override void DynamicMaterial()
    {
        Vector4 offset = (Vector4)(WaterSpeed * Time.realtimeSinceStartup);
        material.SetVector("_WaveOffset", new Vector4(Mathf.PingPong(offset.x, 1f), Mathf.PingPong(offset.y, 1f), 0f, 0f));

    }
}
