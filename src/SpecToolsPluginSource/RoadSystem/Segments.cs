/// <summary>
/// Base segment with a seeded random generator. Init seeds it and then calls OnInit. Its chunk,
/// obstacle and build methods return null or true until a subclass overrides them.
/// </summary>
public class Segment : IDataSerializable
{
	public SegmentType type;

	public float probability;

	public string id;

	protected RandomGenerator rnd = new RandomGenerator();

	public Segment(SegmentType type)
	{
		this.type = type;
	}

	public void Init(int randomSeed)
	{
		this.rnd.Init(randomSeed);
		this.OnInit();
	}

	protected virtual void OnInit()
	{
	}

	public virtual bool HasNextChunk()
	{
		return true;
	}

	public virtual TrackChunk GetNextChunk()
	{
		return null;
	}

	public virtual ObstacleGroupData[] GetObstacles()
	{
		return null;
	}

	public virtual BuildGroupData[] GetBuilds()
	{
		return null;
	}

	public virtual void Serialize(DataSerializer dataSerializer)
	{
	}
}
