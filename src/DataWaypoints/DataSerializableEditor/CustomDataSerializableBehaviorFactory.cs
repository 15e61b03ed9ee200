/*
 * Picks the custom editor behavior for a serializable data object by testing its runtime type
 * against four known data classes in turn, and returns null for any other type.
 */
using UnityEngine;

public class CustomDataSerializableBehaviorFactory
{
	public static CustomDataSerializableBehavior GetCustomBehavior(IDataSerializable data)
	{
		if(data is TrackWaypoint) return new CustomDataSerializableWaypointBehavior();
		if(data is TrackChunk) return new CustomDataSerializableTrackChunkBehavior();
		if(data is TrackChunkStartPosition) return new CustomDataSerializableTrackChunkStartPositionBehavior();
		if(data is ObstacleGroupData) return new CustomDataSerializableObstacleGroupBehavior();
		
		return null;
	}
}
