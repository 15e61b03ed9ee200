/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to EnemyContainerData.
/// </summary>
public class EnemyContainerFactory : DefaultDataSerializableFactory<EnemyContainerData>
{
}
