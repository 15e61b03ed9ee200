/*
 * Builds the scene meshes for one TrackChunk. The interpolated waypoints become track points, the
 * chunk's generators fill mesh builders, and each builder that is not empty becomes a child under
 * parent, placed at the chunk's local position and rotation. The track surface gets a Track child
 * and, if its generator filled collider data, a Collider child. Shoulders, the main sidewall and
 * any extra sidewall then go into one Sidewall child. Shoulders must be generated first, because
 * their summed width is passed to the sidewall generator.
 */
using UnityEngine;

public class TrackChunkBehavior : MonoBehaviour
{
    public TrackChunk chunk;

    //在 parent (为空时为自身) 下生成赛段的网格, 放在赛段的位置
    public void Init(TrackChunk chunk, TrackPointGenerator pointGenerator, TrackChunk lastChunk, GameObject parent)
    {
        this.chunk = chunk;
        if (parent == null) parent = gameObject;

        // Needs chunk.Init to have run, because the points come from interpolatedWaypoints, which
        // is empty on a new chunk.
        TrackPoint[] trackPoints = pointGenerator.GeneratePoints(chunk.interpolatedWaypoints);
        TrackMaterial material = TrackMaterialFactory.Instance.GetMaterial(chunk.trackType);
        MeshBuilder builder = new MeshBuilder();
        MeshBuilder colliderBuilder = new MeshBuilder();
        TrackMeshGeneratorDefault defaultGenerator = chunk.trackMeshGenerator as TrackMeshGeneratorDefault;
        // Only the default track generator is handed the collider builder; with any other
        // generator that builder stays empty and no Collider child is made.
        if (defaultGenerator != null) defaultGenerator.SetColliderMeshCollider(colliderBuilder);

        chunk.trackMeshGenerator.GenerateMesh(builder, trackPoints, material, chunk, lastChunk);
        // Open-road materials draw the track with otherMaterial; the Sidewall child always uses
        // material.material.
        CreateMeshObject("Track", builder, material.isOpenRoadMaterial ? material.otherMaterial : material.material, parent);
        if (!colliderBuilder.IsEmpty())
            CreateChild("Collider", parent).AddComponent<MeshCollider>().sharedMesh = colliderBuilder.GetMesh(true);

        Vector3 offsetLeft = GenerateShoulders(builder, trackPoints, material, lastChunk, true);
        Vector3 offsetRight = GenerateShoulders(builder, trackPoints, material, lastChunk, false);
        if (chunk.sidewallMeshGenerator != null)
        {
            // A material with no shoulder entries on a side passes a zero offset for that side.
            chunk.sidewallMeshGenerator.Offset(offsetLeft, offsetRight);
            chunk.sidewallMeshGenerator.GenerateMesh(builder, trackPoints, material, chunk, lastChunk);
        }
        if (chunk.extraSidewallMeshGenerator != null)
            chunk.extraSidewallMeshGenerator.GenerateMesh(builder, trackPoints, material, chunk, lastChunk);
        CreateMeshObject("Sidewall", builder, material.material, parent);
    }

    //返回路肩外侧的偏移, 墙从那里开始
    Vector3 GenerateShoulders(MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial material, TrackChunk lastChunk, bool isLeft)
    {
        Vector3 offset = Vector3.zero;
        // Any other shoulder generator type, or none, yields no shoulder meshes and a zero offset.
        RoadShoulderMeshGeneratorDefult generator = chunk.roadShoulderMeshGenerator as RoadShoulderMeshGeneratorDefult;
        if (generator == null) return offset;

        RoadShoulderTextureAttribute[] shoulders = isLeft ? material.leftRoadShoulder : material.rightRoadShoulder;
        for (int i = 0; i < shoulders.Length; ++i)
        {
            // Layer i starts where the earlier layers on that side end, since offset grows by each
            // layer's Width after the layer is generated.
            generator.SetRoadShoulderAttribute(isLeft, offset, i);
            generator.GenerateMesh(builder, trackPoints, material, chunk, lastChunk);
            offset += RoadShoulderMeshGeneratorDefult.Width(shoulders[i]);
        }
        return offset;
    }

    void CreateMeshObject(string name, MeshBuilder builder, Material material, GameObject parent)
    {
        // Nothing is created for an empty builder, so a chunk can lack a Track or Sidewall child.
        if (builder.IsEmpty()) return;

        GameObject meshObject = CreateChild(name, parent);
        builder.ReuseMesh(new Mesh());
        meshObject.AddComponent<MeshFilter>().mesh = builder.GetMesh(true);
        meshObject.AddComponent<MeshRenderer>().material = material;
    }

    GameObject CreateChild(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        // Placement is local to parent; when parent is this object, the chunk's transform is
        // applied here, on the child.
        child.transform.localPosition = chunk.position;
        child.transform.localRotation = chunk.rotation;
        return child;
    }
}
