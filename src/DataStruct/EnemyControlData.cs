/// <summary>
/// Stores the saved settings of one placed enemy and moves them through a DataSerializer: transform
/// values, identifiers and stats, two sets of track position values, movement offsets, boss attack,
/// anger and reward tables, and a keep duration, distance and speed. Serialize hands every declared
/// field to the serializer by ref under a string key equal to its name, so the serializer can both
/// read each field and assign it. Arrays of objects go with a factory for their element type, while
/// plain values and the int array go without one.
/// </summary>
public class EnemyControlData : IDataSerializable
{
    /// <summary>
    /// Position and rotation are stored twice, once as localPosition/localRotation and once as
    /// childLocalPos/childLocalRot, and each of the four values has its own key.
    /// </summary>
    [DataSerializable]
    public UnityEngine.Vector3    localPosition;
    [DataSerializable]
    public UnityEngine.Quaternion localRotation;
    [DataSerializable]
    public UnityEngine.Vector3    childLocalPos;
    [DataSerializable]
    public UnityEngine.Quaternion childLocalRot;

    /// <summary>
    /// containerID, like the keep fields further down, also exists in EnemyContainerData under the
    /// same key name.
    /// </summary>
    [DataSerializable]
    public int                    containerID;
    [DataSerializable]
    public int                    enemyType;
    [DataSerializable]
    public int                    enemyId;
    /// <summary>
    /// curveIds is an int array, so Serialize passes it with no factory; with no initializer it
    /// stays null until something assigns it.
    /// </summary>
    [DataSerializable]
    public int[]                  curveIds;
    [DataSerializable]
    public int                    level;
    [DataSerializable]
    public int                    HP;
    [DataSerializable]
    public float                  distance;
    [DataSerializable]
    public float                  enterSpeed;
    [DataSerializable]
    public float                  runSpeed;
    [DataSerializable]
    public int                    trackType;
    [DataSerializable]
    public float                  height;
    [DataSerializable]
    public float                  shiftTarget;
    [DataSerializable]
    public float                  trackLength;
    /// <summary>
    /// curIndex and deltaDistance go with trackLength; the track2 fields below repeat the same
    /// length, index and delta trio for a second track.
    /// </summary>
    [DataSerializable]
    public int                    curIndex;
    [DataSerializable]
    public float                  deltaDistance;
    [DataSerializable]
    public float                  track2Length;
    [DataSerializable]
    public int                    track2Index;
    [DataSerializable]
    public float                  track2DeltaDistance;
    [DataSerializable]
    public float                  shiftOffset;
    [DataSerializable]
    public float                  distaceOffset;
    [DataSerializable]
    public int                    dirType;
    [DataSerializable]
    public BossAttackRandomData[] bossAttackRandom;
    [DataSerializable]
    public BossAttackRandomData[] bossAngryRandom;
    [DataSerializable]
    public int                    npcPassType;
    /// <summary>
    /// The keep duration, distance and speed trio has the same names and keys as in
    /// EnemyContainerData.
    /// </summary>
    [DataSerializable]
    public float                  keepDuration;
    [DataSerializable]
    public float                  keepDistance;
    [DataSerializable]
    public float                  keepSpeed;
    /// <summary>
    /// lookPlayer is the only field here with an initializer, so a fresh instance starts at true
    /// rather than false before any serializer call.
    /// </summary>
    [DataSerializable]
    public bool lookPlayer = true;
    [DataSerializable]
    public BossRewardData[]       bossReward;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition" , ref localPosition);
        dataSerializer.Serialize("localRotation" , ref localRotation);
        dataSerializer.Serialize("childLocalPos" , ref childLocalPos);
        dataSerializer.Serialize("childLocalRot" , ref childLocalRot);

        dataSerializer.Serialize("containerID"   , ref containerID);
        dataSerializer.Serialize("enemyType"     , ref enemyType);
        dataSerializer.Serialize("enemyId"       , ref enemyId);
        dataSerializer.Serialize("curveIds" , ref curveIds);
        dataSerializer.Serialize("level"         , ref level);
        dataSerializer.Serialize("HP"            , ref HP);
        dataSerializer.Serialize("distance"      , ref distance);
        dataSerializer.Serialize("enterSpeed"    , ref enterSpeed);
        dataSerializer.Serialize("runSpeed"      , ref runSpeed);

        dataSerializer.Serialize("trackType"          , ref trackType);
        dataSerializer.Serialize("height"             , ref height);
        dataSerializer.Serialize("shiftTarget"        , ref shiftTarget);
        dataSerializer.Serialize("trackLength"        , ref trackLength);
        dataSerializer.Serialize("curIndex"           , ref curIndex);
        dataSerializer.Serialize("deltaDistance"      , ref deltaDistance);
        dataSerializer.Serialize("track2Length"       , ref track2Length);
        dataSerializer.Serialize("track2Index"        , ref track2Index);
        dataSerializer.Serialize("track2DeltaDistance", ref track2DeltaDistance);
        dataSerializer.Serialize("shiftOffset"        , ref shiftOffset);
        dataSerializer.Serialize("distaceOffset"      , ref distaceOffset);
        dataSerializer.Serialize("dirType"            , ref dirType);

        // Arrays of objects are passed along with DefaultDataSerializableFactory.Instance for
        // their element type; plain value fields and curveIds are passed without one.
        dataSerializer.Serialize("bossAttackRandom"   , ref bossAttackRandom, DefaultDataSerializableFactory<BossAttackRandomData>.Instance);
        dataSerializer.Serialize("bossAngryRandom"   , ref bossAngryRandom, DefaultDataSerializableFactory<BossAttackRandomData>.Instance);

        dataSerializer.Serialize("npcPassType", ref npcPassType);

        // lookPlayer is handed over before the keep trio even though it is declared after it,
        // because the order of these calls, not the declaration order, sets the order the
        // serializer sees.
        dataSerializer.Serialize("lookPlayer", ref lookPlayer);

        dataSerializer.Serialize("keepDuration", ref keepDuration);
        dataSerializer.Serialize("keepDistance", ref keepDistance);
        dataSerializer.Serialize("keepSpeed", ref keepSpeed);
        dataSerializer.Serialize("bossReward", ref bossReward, DefaultDataSerializableFactory<BossRewardData>.Instance);
    }
}
