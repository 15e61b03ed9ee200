/// <summary>
/// Singleton factory that maps WaypointModifierType values to new modifier instances and back for
/// the data serializer. Any type other than CaveLighting yields a plain base modifier of type None.
/// </summary>
public class WaypointModifierFactory : IDataSerializableFactory
{
    //单例实例
    private static WaypointModifierFactory factory = new WaypointModifierFactory();
    public static WaypointModifierFactory Instance
    {
        get { return factory; }
    }

    public WaypointModifier GetGenerator(WaypointModifierType type)
    {
        switch (type)
        {
            case WaypointModifierType.CaveLighting:
                return new WaypointModifierCaveLighting();
        }

        return new WaypointModifier(WaypointModifierType.None);
    }

    public int GetSerializableType(IDataSerializable data)
    {
        // Data that is not a WaypointModifier makes the as-cast null, and reading .type then
        // throws NullReferenceException.
        return (int)(data as WaypointModifier).type;
    }

    public IDataSerializable GetInstance(int type)
    {
        return GetGenerator((WaypointModifierType)type);
    }

    public System.Collections.Generic.Dictionary<int, string> GetTypes()
    {
        var result = new System.Collections.Generic.Dictionary<int, string>();

        result[(int)WaypointModifierType.None] = "无";
        result[(int)WaypointModifierType.CaveLighting] = "CaveLightning";

        return result;
    }
}
