/*
 * A serializable position, stored as a three-number array under "position"; each TrackChunk holds
 * one.
 */
using UnityEngine;

public class TrackChunkStartPosition : IDataSerializable
{
    [DataSerializable]
    public Vector3 position;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("position", ref position);
    }
}
