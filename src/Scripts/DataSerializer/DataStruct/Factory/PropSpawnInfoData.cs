/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to PropSpawnInfoData.
/// </summary>
public class PropSpawnInfoFactory : DefaultDataSerializableFactory<PropSpawnInfoData>
{
}
