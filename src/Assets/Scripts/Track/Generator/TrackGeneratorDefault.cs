/// <summary>
/// Picks a segment with chance proportional to its probability. With probabilities 1, 0 and 3 and a
/// draw of 2.5, the first leaves 1.5 and the third lands. Zero-probability segments are never
/// returned; null comes back when none qualifies.
/// </summary>
public class TrackGeneratorDefault : TrackGenerator
{
    public Segment[] segments = new Segment[0];

    //按概率选择赛段
    protected override Segment SelectSegmentGenerator()
    {
        float total = 0;
        foreach (Segment segment in segments)
            total += segment.probability;

        float value = rndSegmentSelector.Range(0, total);
        foreach (Segment segment in segments)
        {
            value -= segment.probability;
            if (segment.probability > 0 && value < 0)
                return segment;
        }
        return null;
    }
}
