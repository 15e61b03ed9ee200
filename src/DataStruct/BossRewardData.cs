/// <summary>
/// Has no fields, so a saved instance is just its $type entry.
/// </summary>
public class BossRewardData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
