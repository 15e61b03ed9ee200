/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to KeyframeAnimAttributeData.
/// </summary>
public class KeyframeAnimAttributeFactory : DefaultDataSerializableFactory<KeyframeAnimAttributeData>
{
}
