/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to ObstacleMultiAnimData.
/// </summary>
public class ObstacleMultiAnimDataFactory : DefaultDataSerializableFactory<ObstacleMultiAnimData>
{
}
