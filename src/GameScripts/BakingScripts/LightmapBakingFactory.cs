/*
 * Serialization factory for LightmapBakingData that adds nothing to the default generic factory.
 */
using UnityEngine;

public class LightmapBakingFactory : DefaultDataSerializableFactory<LightmapBakingData>
{
}
