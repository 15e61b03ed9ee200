/*
 * Creates Segment objects from stored type codes and defines the sequence segment, which hands out
 * its track chunks one at a time. SegmentFactory turns a SegmentType into a new instance.
 * SegmentSequence walks its chunks array with a cursor that Init resets to the start.
 */
using System.Collections.Generic;

public class SegmentFactory : IDataSerializableFactory
{
	/// <summary>
	/// Single shared instance, created when the class is first used.
	/// </summary>
	private static SegmentFactory factory = new SegmentFactory();

	public static SegmentFactory Instance
	{
		get
		{
			return SegmentFactory.factory;
		}
	}

	/// <summary>
	/// Only SegmentType.Sequence yields a SegmentSequence; any other value gives a plain Segment
	/// with type None, so the incoming type is not kept.
	/// </summary>
	public static Segment GetGenerator(SegmentType type)
	{
		if (type == SegmentType.Sequence)
		{
			return new SegmentSequence();
		}
		return new Segment(SegmentType.None);
	}

	public int GetSerializableType(IDataSerializable data)
	{
		// The code reported for a segment is its type field cast to int.
		return (int)(data as Segment).type;
	}

	public IDataSerializable GetInstance(int type)
	{
		return SegmentFactory.GetGenerator((SegmentType)type);
	}

	/// <summary>
	/// Builds a new dictionary on every call, holding codes 0 and 1 with their label strings.
	/// </summary>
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

public class SegmentSequence : Segment
{
	[DataSerializable(factory = typeof(DefaultDataSerializableFactory<TrackChunk>))]
	public TrackChunk[] chunks = new TrackChunk[0];

	[DataSerializable(factory = typeof(ObstacleGroupFactory))]
	public ObstacleGroupData[] obstacles = new ObstacleGroupData[0];

	[DataSerializable(factory = typeof(BuildGroupFactory))]
	public BuildGroupData[] builds = new BuildGroupData[0];

	/// <summary>
	/// Index of the chunk GetNextChunk returns next; OnInit sets it back to 0.
	/// </summary>
	private int nextChunk;

	public SegmentSequence() : base(SegmentType.Sequence)
	{
	}

	protected override void OnInit()
	{
		this.nextChunk = 0;
	}

	public override bool HasNextChunk()
	{
		return this.chunks != null && this.nextChunk < this.chunks.Length;
	}

	//返回一份副本, 生成时的修改不影响赛段数据
	public override TrackChunk GetNextChunk()
	{
		// Once the cursor passes the last chunk, or chunks is null, the method returns null.
		if (!this.HasNextChunk()) return null;
		// Writing the chunk out and reading it into a fresh TrackChunk gives a separate object,
		// but only what TrackChunk.Serialize handles is carried over.
		DataSerializer writer = new DataSerializer();
		this.chunks[this.nextChunk++].Serialize(writer);
		TrackChunk chunk = new TrackChunk();
		chunk.Serialize(new DataSerializer(writer.ToString()));
		return chunk;
	}

	/// <summary>
	/// Returns the stored array itself rather than a copy, so changes the caller makes reach the
	/// segment data.
	/// </summary>
	public override ObstacleGroupData[] GetObstacles()
	{
		return this.obstacles;
	}

	public override BuildGroupData[] GetBuilds()
	{
		return this.builds;
	}

	/// <summary>
	/// The type field is not written here; only id, probability and the three arrays are.
	/// </summary>
	public override void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("id", ref this.id);
		dataSerializer.Serialize("probability", ref this.probability);
		dataSerializer.Serialize<TrackChunk>("chunks", ref this.chunks, DefaultDataSerializableFactory<TrackChunk>.Instance);
		dataSerializer.Serialize<ObstacleGroupData>("obstacles", ref this.obstacles, DefaultDataSerializableFactory<ObstacleGroupData>.Instance);
		dataSerializer.Serialize<BuildGroupData>("builds", ref this.builds, DefaultDataSerializableFactory<BuildGroupData>.Instance);
	}
}
