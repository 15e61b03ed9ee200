/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to ObstacleAnimClipData.
/// </summary>
public class ObstacleAnimClipFactory : DefaultDataSerializableFactory<ObstacleAnimClipData>
{
}
