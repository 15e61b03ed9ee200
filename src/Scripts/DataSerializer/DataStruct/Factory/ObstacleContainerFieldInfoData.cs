/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to ObstacleContainerFieldInfoData.
/// </summary>
public class ObstacleContainerFieldInfoFactory : DefaultDataSerializableFactory<ObstacleContainerFieldInfoData>
{
}
