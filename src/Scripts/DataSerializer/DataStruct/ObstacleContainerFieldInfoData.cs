/// <summary>
/// Serializable type whose Serialize body is empty, so no field passes through it.
/// </summary>
public class ObstacleContainerFieldInfoData : IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
    }
}
