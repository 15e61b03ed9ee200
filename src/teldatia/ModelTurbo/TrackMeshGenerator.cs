/// <summary>
/// Base for track surface generators, tagged with a type for serialization. The public GenerateMesh
/// first calls OnStartGeneratorType with the previous chunk's generator, or null when there is no
/// previous chunk; that hook does nothing by default. It then runs the subclass's per-chunk
/// GenerateMesh. Serialize writes nothing unless overridden.
/// </summary>
public abstract class TrackMeshGenerator : IDataSerializable
{
    public TrackMeshGeneratorType type;
    public bool hasFloor = true;

    public TrackMeshGenerator(TrackMeshGeneratorType type)
    {
        this.type = type;
    }

    public void GenerateMesh(MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, TrackChunk chunk, TrackChunk lastChunk)
    {
        OnStartGeneratorType(lastChunk != null ? lastChunk.trackMeshGenerator : null, builder, trackPoints, trackMaterial, chunk);
        GenerateMesh(builder, trackPoints, trackMaterial, chunk);
    }

    protected virtual void OnStartGeneratorType(TrackMeshGenerator lastTrackMeshGenerator, MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, TrackChunk chunk)
    {
    }

    protected abstract void GenerateMesh(MeshBuilder builder, TrackPoint[] trackPoints, TrackMaterial trackMaterial, TrackChunk chunk);

    public virtual void Serialize(DataSerializer dataSerializer)
    {
    }
}
