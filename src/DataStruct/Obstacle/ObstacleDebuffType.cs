/// <summary>
/// Obstacle debuff kinds; NPC is the only member and has value 0.
/// </summary>
public enum ObstacleDebuffType
{
    NPC
}
