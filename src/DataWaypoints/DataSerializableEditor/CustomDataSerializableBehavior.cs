// 代理物体的 transform 是否写入数据
public class CustomDataSerializableBehavior
{
	/// <summary>
	/// Read by DataSerializableBehavior.SaveProxyGameObjects: each true flag lets the proxy's local
	/// position, rotation or scale overwrite the matching data field.
	/// </summary>
	bool position;
	bool rotation;
	bool scale;

	public CustomDataSerializableBehavior(bool position, bool rotation, bool scale)
	{
		this.position = position;
		this.rotation = rotation;
		this.scale = scale;
	}

	public bool UseTransformPosition()
	{
		return position;
	}

	public bool UseTransformRotation()
	{
		return rotation;
	}

	public bool UseTransformScale()
	{
		return scale;
	}
}
