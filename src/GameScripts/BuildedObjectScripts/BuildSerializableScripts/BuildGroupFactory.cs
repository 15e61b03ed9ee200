/// <summary>
/// Names BuildGroupData for DefaultDataSerializableFactory and adds no members.
/// </summary>
public class BuildGroupFactory : DefaultDataSerializableFactory<BuildGroupData>
{
}
