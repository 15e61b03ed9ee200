/// <summary>
/// Serializable container for everything placed on one road build layout: decoration objects,
/// dead-zone triggers, box colliders, road-change triggers, spline paths and fishPush entries.
/// Serialize handles each array under a key equal to its field name and passes the default factory
/// for that element type when elements are created. The attributes name separate factory types and
/// mark every field as not visible.
/// </summary>
public class BuildGroupData : IDataSerializable
{

    [DataSerializable(factory=typeof(BuildInfoFactory),visible=false)]
    public BuildInfoData[] buildList;

    [DataSerializable(factory = typeof(DeadTriggerFactory), visible = false)]
    public DeadTriggerData[] deadZone;
	
    [DataSerializable(factory = typeof(BoxColliderFactory), visible = false)]
    public BoxColliderData[] boxCollider;

    [DataSerializable(factory = typeof(RoadChangeFactory), visible = false)]
    public RoadChangeData[] roadChange;

	[DataSerializable(factory = typeof(RoadSplineFactory), visible = false)]
    public RoadSplineData[] roadSpline;
	
    [DataSerializable(factory = typeof(FishPushFactory), visible = false)]
    public FishPushData[] fishPush;

    public void Serialize(DataSerializer dataSerializer)
    { 
        dataSerializer.Serialize<BuildInfoData>("buildList", ref buildList, DefaultDataSerializableFactory<BuildInfoData>.Instance);
        dataSerializer.Serialize<DeadTriggerData>("deadZone", ref deadZone, DefaultDataSerializableFactory<DeadTriggerData>.Instance);
        dataSerializer.Serialize<BoxColliderData>("boxCollider", ref boxCollider, DefaultDataSerializableFactory<BoxColliderData>.Instance);
        dataSerializer.Serialize<RoadChangeData>("roadChange", ref roadChange, DefaultDataSerializableFactory<RoadChangeData>.Instance);
		dataSerializer.Serialize<RoadSplineData>("roadSpline", ref roadSpline, DefaultDataSerializableFactory<RoadSplineData>.Instance);
        dataSerializer.Serialize<FishPushData>("fishPush", ref fishPush, DefaultDataSerializableFactory<FishPushData>.Instance);
    }

}
