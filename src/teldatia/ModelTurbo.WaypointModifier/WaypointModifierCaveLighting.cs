/*
 * Marks a chunk's interpolated waypoints as lit or unlit. It sets both sidewall and track colour
 * to lightColor at waypoint 0 and wherever the distance since the last light exceeds
 * lightsDistance, and to noLightColor elsewhere. Serialize adds the three settings after the base
 * call.
 */
using UnityEngine;

public class WaypointModifierCaveLighting : WaypointModifier
{
    [DataSerializable]
    public float lightsDistance = 20f;
    [DataSerializable]
    public Color32 lightColor = Color.white;
    [DataSerializable]
    public Color32 noLightColor = Color.gray;


    //Constructors
    public WaypointModifierCaveLighting()
        : base(WaypointModifierType.CaveLighting)
    { }

    public override void Serialize(DataSerializer dataSerializer)
    {
        base.Serialize(dataSerializer);

        dataSerializer.Serialize("lightsDistance", ref lightsDistance);
        dataSerializer.Serialize("lightColor", ref lightColor);
        dataSerializer.Serialize("noLightColor", ref noLightColor);
    }

    //Protected Section
    protected override void Modify(TrackChunk chunk, TrackWaypoint[] waypoints)
    {
        // Fewer than two waypoints are left untouched, since waypoint 1 is read below.
        if (waypoints.Length < 2) return;

        float lastLightDistance = 0;
        float distance = waypoints[1].trackDistanceAbsolute - waypoints[0].trackDistanceAbsolute;
        waypoints[0].sidewallColor = lightColor;
        waypoints[0].trackColor = lightColor;

        for (int i = 1; i < waypoints.Length; i++)
        {
            // distance holds waypoint i's track distance from waypoint 0. For example, with
            // waypoints at 0, 10, 20 and 30 and lightsDistance 20, the values 10 and 20 are not
            // beyond 20, so only i=3 is lit, and the next light needs more than 50.
            if (distance > lastLightDistance + lightsDistance)
            {
                waypoints[i].sidewallColor = lightColor;
                waypoints[i].trackColor = lightColor;
                lastLightDistance = distance;
            }
            else
            {
                waypoints[i].sidewallColor = noLightColor;
                waypoints[i].trackColor = noLightColor;
            }

            if (i + 1 < waypoints.Length)
                distance += waypoints[i + 1].trackDistanceAbsolute - waypoints[i].trackDistanceAbsolute;
        }
    }
}
