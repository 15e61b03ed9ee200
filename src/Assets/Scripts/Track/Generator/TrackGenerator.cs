/*
 * Builds the track one chunk at a time. Each request takes the next chunk description from the
 * current segment, and picks a new segment through an overridable selector when there is none or
 * the current one is used up. The chunk is then placed after the previous chunk, numbered,
 * initialized with the interpolation resolution of its track material, and wrapped in a pooled
 * behaviour. Two random generators share one seed, which RandomizeSeed or SetRandomSeed sets and
 * Reset re-applies. Reset also clears the chunk counter, distance, coin count and current segment.
 * Subclasses supply segments by overriding SelectSegmentGenerator and hook setup through OnInit
 * and OnReset.
 */
using UnityEngine;

public class TrackGenerator : MonoBehaviour {

    protected RandomGenerator rndSegmentSelector = new RandomGenerator();
    protected RandomGenerator rndMisc = new RandomGenerator();
    private const int SPECIAL_ITEM_SELECTION_TRIES = 5;

    protected int randomSeed;
    private int nextChunkId;
    /// <summary>
    /// Running sum of each created chunk's absolute length, truncated to a whole number per chunk,
    /// so a chunk 59.8 long adds 59.
    /// </summary>
    protected int distanceCounter;
    protected int createdCoins;

    /// <summary>
    /// Segment whose chunks are being handed out; it is null until the first request and again
    /// after Reset, which forces a fresh selection.
    /// </summary>
    private Segment currentSegment;

    private TrackPointGenerator trackPointGenerator;

    public int DistanceCounter
    {
        get { return distanceCounter; }
    }

    public virtual void Awake()
    {
        // One point generator of the default type is shared by every chunk behaviour this
        // generator initializes.
        trackPointGenerator = TrackPointGeneratorFactory.GetGenerator(TrackPointGeneratorType.Default);
    }

    //Get the next chunk based in last chunk
    public TrackChunkBehavior GetNextChunk(TrackChunk lastChunk)
    {
        // Uses the world origin and no rotation as the fallback placement, which
        // CreateChunkBehavior passes to InitPosition together with lastChunk.
        return GetNextChunk(lastChunk, Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// 获取下个赛段
    /// </summary>
    public TrackChunkBehavior GetNextChunk(TrackChunk lastChunk, Vector3 defaultPosition, Quaternion defaultRotation)
    {
        TrackChunkBehavior chunkBehavior = CreateChunkFromSegmentGenerator(lastChunk, defaultPosition, defaultRotation);
        return chunkBehavior;
    }

    public TrackChunkBehavior GetStraightChunk(float chunkLenght, TrackChunk lastChunk, Vector3 defaultPosition, Quaternion defaultRotation)
    {
        // Straight chunks bypass segment selection, so they do not advance the current segment.
        // They still take a chunk id and add to the distance counter.
        TrackChunk chunk = TrackChunk.GetStraightChunk(chunkLenght, null);
        TrackChunkBehavior chunkBehavior = CreateChunkBehavior(chunk, lastChunk, defaultPosition, defaultRotation);
        return chunkBehavior;
    }
    /// <summary>
    /// 赛段参数的种子
    /// </summary>
    public void RandomizeSeed()
    {
        // Current time in milliseconds, narrowed to int by the cast; in the default unchecked
        // context only its low 32 bits are kept.
        int newSeed = (int)(System.DateTime.Now.Ticks / System.TimeSpan.TicksPerMillisecond);
        SetRandomSeed(newSeed);
    }

    protected void SetRandomSeed(int seed)
    {
        randomSeed = seed;
        rndSegmentSelector.Init(randomSeed);
        rndMisc.Init(randomSeed);
    }

    public void Init()
    {
        OnInit();
    }

    protected virtual void OnInit()
    {

    }

    public void Reset(int nextChunkId)
    {
        this.nextChunkId = nextChunkId;
        this.distanceCounter = 0;
        this.currentSegment = null;
        this.createdCoins = 0;
        // Re-seeds with the stored seed instead of drawing a new one, so after a reset both
        // generators start again from the same seed as before.
        SetRandomSeed(randomSeed);
        OnReset();
    }

    protected virtual void OnReset()
    {

    }

    protected virtual Segment SelectSegmentGenerator()
    {
        // The base class offers no segments, so without an override every GetNextChunk call
        // returns null.
        return null;
    }

    private TrackChunkBehavior CreateChunkFromSegmentGenerator(TrackChunk lastChunk, Vector3 defaultPosition, Quaternion defaultRotation)
    {
        // A new segment is picked only when there is none yet or the current one reports no more
        // chunks; otherwise consecutive calls keep drawing from the same segment.
        if (currentSegment == null || !currentSegment.HasNextChunk())
        {
            currentSegment = SelectSegmentGenerator();
            // The new segment is initialized with the selector generator's seed value.
            if (currentSegment != null) currentSegment.Init(rndSegmentSelector.randomSeed);
        }

        // A null selection, as from the base selector, ends the request with null and logs
        // nothing.
        if (currentSegment == null) return null;

        TrackChunk chunk = currentSegment.GetNextChunk();

        if (chunk == null)
        {
            Debug.LogError("Segment generator returned a null chunk!!");
            return null;
        }


        // The chunk keeps a reference to its segment, and the segment id, or "unknown" when the id
        // is null, is stored for debugging.
        chunk.segment = currentSegment;
        if (currentSegment != null && currentSegment.id != null)
            chunk.debugInfo.segmentId = currentSegment.id;
        else
            chunk.debugInfo.segmentId = "unknown";
        return CreateChunkBehavior(chunk, lastChunk, defaultPosition, defaultRotation);
    }

    /// <summary>
    /// 根据赛段参数生成实际的赛段
    /// </summary>
    private TrackChunkBehavior CreateChunkBehavior(TrackChunk chunk, TrackChunk lastChunk, Vector3 defaultPosition, Quaternion defaultRotation)
    {
        // The chunk is placed first, then given an id, then its first waypoint is matched to
        // lastChunk's last one. Only after that is it initialized with the resolution of the
        // material registered for its track type.
        chunk.InitPosition(lastChunk, defaultPosition, defaultRotation);
        // Post-increment: the chunk gets the current value, so ids run consecutively from the
        // value passed to Reset.
        chunk.id = nextChunkId++;
        chunk.MatchLastChunkLastWaypoint(lastChunk);

        // Materials

        chunk.Init(TrackMaterialFactory.Instance.GetMaterial(chunk.trackType).WAYPOINT_INTERPOLATION_RESOLUTION);

        distanceCounter += (int)chunk.LastWaypoint().trackDistanceAbsolute;

        // GameObjects
        TrackChunkBehavior chunkBehavior = TrackChunkBehaviorPool.Instance.GetInstance();
        GameObject gameObject = chunkBehavior.gameObject;

        gameObject.name = chunk.id.ToString();
        if (currentSegment != null)
            gameObject.name += "-" + currentSegment.id;

        chunkBehavior.Init(chunk, trackPointGenerator, lastChunk, null);

        return chunkBehavior;

    }
}
