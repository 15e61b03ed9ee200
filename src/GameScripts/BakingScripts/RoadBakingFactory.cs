/*
 * Serialization factory for RoadBakingData that adds nothing to the default generic factory.
 */
using UnityEngine;

public class RoadBakingFactory  : DefaultDataSerializableFactory<RoadBakingData>
{
}
