/// <summary>
/// Track generator with hasFloor set false whose GenerateMesh adds nothing to the builder.
/// </summary>
public class TrackMeshGeneratorEmpty : TrackMeshGenerator
{
    public TrackMeshGeneratorEmpty()
        : base(TrackMeshGeneratorType.Empty)
    {
        hasFloor = false;
    }

    protected override void GenerateMesh(MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, TrackChunk chunk)
    {
    }
}
