public class CustomDataSerializableTrackChunkStartPositionBehavior : CustomDataSerializableBehavior
{
	public override bool UseTransformPosition()
	{
		return true;
	}
}
