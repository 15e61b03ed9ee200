/// <summary>
/// One Serialize method both writes and reads, depending on the DataSerializer given.
/// </summary>
public interface IDataSerializable
{
    void Serialize(DataSerializer dataSerializer);
}
