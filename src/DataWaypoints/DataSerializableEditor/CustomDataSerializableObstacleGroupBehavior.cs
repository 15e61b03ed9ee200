// 障碍组由 ObstacleGroup 组件按 transform 摆放
public class CustomDataSerializableObstacleGroupBehavior : CustomDataSerializableBehavior
{
	public override bool UseTransformPosition()
	{
		return true;
	}

	public override bool UseTransformRotation()
	{
		return true;
	}

	public override bool UseTransformScale()
	{
		return true;
	}
}
