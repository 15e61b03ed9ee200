/// <summary>
/// Debug data that every TrackChunk creates; it holds a segment id string and is not serialized.
/// </summary>
public class TrackChunkDebugInfo
{
    public string segmentId;
}
