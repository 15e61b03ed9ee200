/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to ObstacleComponentCurvedVO.
/// </summary>
public class ObstacleComponentCurvedFactory : DefaultDataSerializableFactory<ObstacleComponentCurvedVO>
{
}
