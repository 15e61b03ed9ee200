/// <summary>
/// Names RoadChangeData for DefaultDataSerializableFactory and adds no members.
/// </summary>
public class RoadChangeFactory : DefaultDataSerializableFactory<RoadChangeData>
{
}
