/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to ObstacleComponentDebuffVO.
/// </summary>
public class ObstacleComponentDebuffFactory : DefaultDataSerializableFactory<ObstacleComponentDebuffVO>
{
}
