/// <summary>
/// Kinds of waypoint modifier; None is the zero and default value.
/// </summary>
public enum WaypointModifierType
{
    None,
    CaveLighting
}
