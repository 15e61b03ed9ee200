// 障碍组由 ObstacleGroup 组件按 transform 摆放
public class CustomDataSerializableObstacleGroupBehavior : CustomDataSerializableBehavior
{
	public CustomDataSerializableObstacleGroupBehavior() : base(true, true, true)
	{
	}
}
