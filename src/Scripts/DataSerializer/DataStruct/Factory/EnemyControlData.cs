/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to EnemyControlData.
/// </summary>
public class EnemyControlFactory : DefaultDataSerializableFactory<EnemyControlData>
{
}
