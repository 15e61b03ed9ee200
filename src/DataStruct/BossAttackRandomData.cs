/// <summary>
/// Holds no data; DataSerializer writes it as only its $type entry.
/// </summary>
public class BossAttackRandomData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
