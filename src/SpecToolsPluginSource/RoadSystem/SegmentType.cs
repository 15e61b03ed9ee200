/// <summary>
/// Segment kinds; a plain Segment built with None keeps its class through a round trip.
/// </summary>
public enum SegmentType
{
	None,
	Sequence
}
