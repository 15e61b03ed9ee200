/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to BuffPropInfoData.
/// </summary>
public class BuffPropInfoFactory : DefaultDataSerializableFactory<BuffPropInfoData>
{
}
