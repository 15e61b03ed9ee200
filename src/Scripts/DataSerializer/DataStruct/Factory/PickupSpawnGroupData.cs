/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to PickupSpawnGroupData.
/// </summary>
public class PickupSpawnGroupFactory : DefaultDataSerializableFactory<PickupSpawnGroupData>
{
}
