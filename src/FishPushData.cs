/// <summary>
/// Carries no fields; serializing it reads and writes nothing beyond $type.
/// </summary>
public class FishPushData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
