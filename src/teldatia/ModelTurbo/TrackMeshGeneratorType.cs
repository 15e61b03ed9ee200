/// <summary>
/// Track generator kinds; the factory serializes their values 0, 1 and 2.
/// </summary>
public enum TrackMeshGeneratorType
{
    Default,
    Empty,
    Water
}
