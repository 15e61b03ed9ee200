/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to ObstacleMoreData.
/// </summary>
public class ObstacleMoreDataFactory : DefaultDataSerializableFactory<ObstacleMoreData>
{
}
