/*
 * Serialization factory for LightmapBakingArrayData that adds nothing to the default generic
 * factory.
 */
using UnityEngine;

public class LightmapBakingArrayFactory : DefaultDataSerializableFactory<LightmapBakingArrayData>
{
}
