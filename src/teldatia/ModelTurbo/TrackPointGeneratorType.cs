/// <summary>
/// Track point generator kinds; Default, the only member, is the zero value.
/// </summary>
public enum TrackPointGeneratorType
{
    Default
}
