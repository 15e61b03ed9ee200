// 代理物体的 transform 是否写入数据
public class CustomDataSerializableBehavior
{
	public virtual bool UseTransformPosition()
	{
		return false;
	}

	public virtual bool UseTransformRotation()
	{
		return false;
	}

	public virtual bool UseTransformScale()
	{
		return false;
	}
}
