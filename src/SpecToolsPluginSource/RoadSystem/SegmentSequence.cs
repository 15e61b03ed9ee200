using System.Collections.Generic;

public class SegmentFactory : IDataSerializableFactory
{
	private static SegmentFactory factory = new SegmentFactory();

	public static SegmentFactory Instance
	{
		get
		{
			return SegmentFactory.factory;
		}
	}

	public static Segment GetGenerator(SegmentType type)
	{
		SegmentType segmentType = type;
		if (segmentType == SegmentType.Sequence)
		{
			return new SegmentSequence();
		}
		return new Segment(SegmentType.None);
	}

	public int GetSerializableType(IDataSerializable data)
	{
		return (int)(data as Segment).type;
	}

	public IDataSerializable GetInstance(int type)
	{
		return SegmentFactory.GetGenerator((SegmentType)type);
	}

	public Dictionary<int, string> GetTypes()
	{
		return new Dictionary<int, string>
		{
			{
				0,
				"无"
			},
			{
				1,
				"序列"
			}
		};
	}
}
