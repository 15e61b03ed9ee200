/// <summary>
/// Track material kinds; DataSerializer stores them as integers, so Default is 0 and River is 1.
/// </summary>
public enum TrackMaterialType
{
    Default,
    River
}
