/// <summary>
/// Saving a proxy copies only its local position into the data, ignoring rotation and scale.
/// </summary>
public class CustomDataSerializableTrackChunkStartPositionBehavior : CustomDataSerializableBehavior
{
	public CustomDataSerializableTrackChunkStartPositionBehavior() : base(true, false, false)
	{
	}
}
