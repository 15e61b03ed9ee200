/*
 * Water variant of TrackMaterial that scrolls its material's _WaveOffset shader vector over real
 * time and adds water texture size and speed settings.
 */
using UnityEngine;


public class TrackMaterialWater : TrackMaterial {

    public float WaterTextureLen = 64f; // y
    public float WaterTextureWidth = 64f; // x
    public Vector2 WaterSpeed = new Vector2(0.1f, 0.05f);

    public override void DynamicMaterial()
    {
        // Real time since startup ignores the time scale. PingPong makes each axis bounce between
        // 0 and 1, e.g. speed 0.1 at 15 s gives 1.5, which maps to 0.5.
        Vector4 offset = WaterSpeed * Time.realtimeSinceStartup;
        material.SetVector("_WaveOffset", new Vector4(Mathf.PingPong(offset.x, 1f), Mathf.PingPong(offset.y, 1f), 0f, 0f));

    }
}
