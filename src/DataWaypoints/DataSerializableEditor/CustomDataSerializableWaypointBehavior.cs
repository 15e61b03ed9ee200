/// <summary>
/// Saving copies the proxy's local position and rotation into the data, but not its scale.
/// </summary>
public class CustomDataSerializableWaypointBehavior : CustomDataSerializableBehavior
{
	public CustomDataSerializableWaypointBehavior() : base(true, true, false)
	{
	}
}
