/*
 * A singleton whose GetInstance creates a new GameObject named TrackChunk with a
 * TrackChunkBehavior on every call; it stores none of them.
 */
using UnityEngine;

public class TrackChunkBehaviorPool
{
    private static TrackChunkBehaviorPool instance = new TrackChunkBehaviorPool();
    public static TrackChunkBehaviorPool Instance
    {
        get { return instance; }
    }

    public TrackChunkBehavior GetInstance()
    {
        return new GameObject("TrackChunk").AddComponent<TrackChunkBehavior>();
    }
}
