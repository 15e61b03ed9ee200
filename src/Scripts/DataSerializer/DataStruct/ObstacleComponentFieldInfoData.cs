/// <summary>
/// Serialize writes nothing, so this data adds no fields when serialized.
/// </summary>
public class ObstacleComponentFieldInfoData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
