/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to ObstacleComponentFieldInfoData.
/// </summary>
public class ObstacleComponentFieldInfoFactory : DefaultDataSerializableFactory<ObstacleComponentFieldInfoData>
{
}
