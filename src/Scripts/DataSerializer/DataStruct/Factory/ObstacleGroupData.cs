/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to ObstacleGroupData.
/// </summary>
public class ObstacleGroupFactory : DefaultDataSerializableFactory<ObstacleGroupData>
{

}
