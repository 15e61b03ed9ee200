/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to TriggerTargetData.
/// </summary>
public class TriggerTargetFactory : DefaultDataSerializableFactory<TriggerTargetData>
{
}
