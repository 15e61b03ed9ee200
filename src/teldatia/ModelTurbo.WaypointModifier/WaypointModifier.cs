/// <summary>
/// Base waypoint modifier tagged by type: Modify(chunk) hands the chunk's interpolatedWaypoints to
/// a virtual overload that, like Serialize, does nothing here for subclasses to override.
/// </summary>
public class WaypointModifier : IDataSerializable
{
    public WaypointModifierType type = WaypointModifierType.None;

    //Constructors
    public WaypointModifier(WaypointModifierType type)
    {
        this.type = type;
    }

    //Public Section
    public void Modify(TrackChunk chunk)
    {
        Modify(chunk, chunk.interpolatedWaypoints);
    }

    //Protected Section
    protected virtual void Modify(TrackChunk chunk, TrackWaypoint[] waypoints)
    { }

    public virtual void Serialize(DataSerializer dataSerializer)
    {
    }
}
