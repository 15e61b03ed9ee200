/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to StoryControlData.
/// </summary>
public class StoryControlFactory : DefaultDataSerializableFactory<StoryControlData>
{

}
