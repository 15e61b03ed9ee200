/// <summary>
/// Road shoulder mesh generator kinds; Default, the only member, is the zero value.
/// </summary>
public enum RoadShoulderMeshGeneratorType
{
    Default
}
