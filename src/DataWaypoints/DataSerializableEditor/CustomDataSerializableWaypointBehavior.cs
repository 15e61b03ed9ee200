public class CustomDataSerializableWaypointBehavior : CustomDataSerializableBehavior
{
	public override bool UseTransformPosition()
	{
		return true;
	}

	public override bool UseTransformRotation()
	{
		return true;
	}
}
