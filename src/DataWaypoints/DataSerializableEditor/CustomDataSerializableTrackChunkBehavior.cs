// 赛段的位置在运行时计算, 代理物体不移动它
public class CustomDataSerializableTrackChunkBehavior : CustomDataSerializableBehavior
{
	/// <summary>
	/// All three flags are false, so saving a proxy writes no transform value into its data.
	/// </summary>
	public CustomDataSerializableTrackChunkBehavior() : base(false, false, false)
	{
	}
}
