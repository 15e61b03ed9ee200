/// <summary>
/// Names RoadSplineData for DefaultDataSerializableFactory and adds no members.
/// </summary>
public class RoadSplineFactory : DefaultDataSerializableFactory<RoadSplineData>
{
}
