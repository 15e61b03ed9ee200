/// <summary>
/// Single shared factory, reached through Instance, that maps type numbers to track mesh generators
/// for the serializer. GetGenerator makes a new generator on each call: Empty and Water get their
/// own classes, and any other value, Default included, gives the default generator.
/// GetSerializableType and GetInstance convert through the type field and an enum cast, and
/// GetTypes lists the three names.
/// </summary>
public class TrackMeshGeneratorFactory : IDataSerializableFactory
{
    //单例实例
    private static TrackMeshGeneratorFactory factory = new TrackMeshGeneratorFactory();
    public static TrackMeshGeneratorFactory Instance
    {
        get { return factory; }
    }

    public TrackMeshGenerator GetGenerator(TrackMeshGeneratorType type)
    {
        switch (type)
        {
            case TrackMeshGeneratorType.Empty:
                return new TrackMeshGeneratorEmpty();
            case TrackMeshGeneratorType.Water:
                return new TrackMeshGeneratorWater();
        }

        return new TrackMeshGeneratorDefault();
    }

    public int GetSerializableType(IDataSerializable data)
    {
        return (int)(data as TrackMeshGenerator).type;
    }

    public IDataSerializable GetInstance(int type)
    {
        return GetGenerator((TrackMeshGeneratorType)type);
    }

    public System.Collections.Generic.Dictionary<int, string> GetTypes()
    {
        var result = new System.Collections.Generic.Dictionary<int, string>();

        result[(int)TrackMeshGeneratorType.Default] = "Default";
        result[(int)TrackMeshGeneratorType.Empty] = "Empty";
        result[(int)TrackMeshGeneratorType.Water] = "Water";

        return result;
    }
}
