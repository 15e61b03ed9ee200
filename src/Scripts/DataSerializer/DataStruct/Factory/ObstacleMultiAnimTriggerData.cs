/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to ObstacleMultiAnimTriggerData.
/// </summary>
public class ObstacleMultiAnimTriggerDataFactory : DefaultDataSerializableFactory<ObstacleMultiAnimTriggerData>
{
}
