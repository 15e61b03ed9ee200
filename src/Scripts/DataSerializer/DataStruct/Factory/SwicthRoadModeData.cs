/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to SwitchRoadModeData.
/// </summary>
public class SwicthRoadModeFactory : DefaultDataSerializableFactory<SwitchRoadModeData>
{
}
