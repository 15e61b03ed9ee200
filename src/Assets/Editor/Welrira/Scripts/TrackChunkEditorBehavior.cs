/*
 * Previews a track chunk in the editor. InitFromChunk moves this object to the chunk's pose and
 * rebuilds its children as arrow markers for the start position and for each waypoint. The gizmo
 * callbacks draw the interpolated centre line, the normals and the cross-sections in chunk space.
 * Outside play mode, Update regenerates the road and side meshes every frame through the static
 * DrawTrack. DrawTrack fills two builders, one for the road surface and one for shoulders and
 * sidewalls, and submits each with Graphics.DrawMesh, so no scene objects are created for the
 * preview meshes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TrackChunkEditorBehavior : MonoBehaviour
{
    /// <summary>
    /// Chunk being previewed; while it is null, Update and both gizmo callbacks draw nothing.
    /// </summary>
    public TrackChunk chunk = null;

    /// <summary>
    /// Builder for shoulders, sidewalls and extra sidewalls, kept between frames and passed to
    /// DrawTrack together with editorMesh.
    /// </summary>
    MeshBuilder meshBuilder = new MeshBuilder();
    /// <summary>
    /// Builder for the road surface only, paired with roadMesh, so the road can be drawn with a
    /// different material from the sides.
    /// </summary>
    MeshBuilder roadMeshBuilder = new MeshBuilder();
    Mesh editorMesh = null;	
    Mesh roadMesh = null;
	
	/// <summary>
	/// The transform is set before the children are created, so the markers take chunk-relative
	/// local positions under an object already at the chunk's pose.
	/// </summary>
	public void InitFromChunk(TrackChunk chunk)
	{
		transform.position = chunk.position;
		transform.rotation = chunk.rotation;
		
        // Removes the markers from an earlier call; without this, each call would add another
        // Start Position and Waypoints set.
        Clear();
			
        this.chunk = chunk;

        GameObject startPosition = new GameObject("Start Position");
        startPosition.transform.parent = transform;
        startPosition.transform.localPosition = chunk.startPosition.position;
		startPosition.transform.localRotation = Quaternion.identity;
        startPosition.AddComponent<ArrowEditorBehavior>();

        GameObject waypointList = new GameObject("Waypoints");
        waypointList.transform.parent = transform;
        waypointList.transform.localPosition = Vector3.zero;
		waypointList.transform.localRotation = Quaternion.identity;

        // One child per waypoint, named by its index; for example, the third waypoint becomes
        // Waypoint-2.
        for (int i = 0; i < chunk.waypoints.Length; ++i)
        {
            TrackWaypoint waypoint = chunk.waypoints[i];

            GameObject point = new GameObject("Waypoint-" + i);
            point.transform.parent = waypointList.transform;
            point.transform.localPosition = waypoint.position;
			point.transform.localRotation = waypoint.rotation;
            point.AddComponent<ArrowEditorBehavior>();
        }
    }
	
    public void Clear()
    {
        // Walks backwards because DestroyImmediate detaches a child at once and shifts the later
        // indices; a forward loop would skip every other child.
        for (int i = transform.childCount - 1; 0 <= i; --i)
            DestroyImmediate(transform.GetChild(i).gameObject);
    }
	#region Gizmos
	/// <summary>
	/// Draws the same lines whether or not the object is selected.
	/// </summary>
	public void OnDrawGizmos() {
		OnDrawGizmosSelected();
	}
	
	public void OnDrawGizmosSelected() {
		if (chunk != null)
        {
			// The gizmo matrix comes from the chunk's stored position and rotation, not from this
			// transform, so the lines follow the chunk data even if the object is moved.
			Gizmos.matrix=Matrix4x4.TRS(chunk.position,chunk.rotation,Vector3.one);
            for (int i = 0; i < chunk.interpolatedWaypoints.Length; ++i)
            {				
				TrackWaypoint tw=chunk.interpolatedWaypoints[i];
				// The last point has no successor, so the centre line has one segment fewer than
				// there are points.
				if(i+1<chunk.interpolatedWaypoints.Length)
				{	
					TrackWaypoint nexttw=chunk.interpolatedWaypoints[i+1];
					Gizmos.color = Color.white;
					Gizmos.DrawLine(tw.positionMiddle,nexttw.positionMiddle);
				}
				Gizmos.color = Color.red;
				Gizmos.DrawLine(tw.positionMiddle,tw.positionMiddle+tw.normal*3.0f);
				Gizmos.color = Color.blue;
				// Blue cross-section from the left edge through both segment points to the right
				// edge.
				Gizmos.DrawLine(tw.positionLeft,tw.positionSegmentLeft );
				Gizmos.DrawLine(tw.positionSegmentLeft,tw.positionSegmentRight);
				Gizmos.DrawLine(tw.positionSegmentRight,tw.positionRight );
				
            }
        }
	}
	#endregion
	
	public void Update()
	{
		// The preview runs only in edit mode; in play mode Update returns at once.
		if (Application.isPlaying) return;
		if (chunk != null)
        {
            // Meshes and builders are recreated whenever they are null, so DrawTrack always
            // receives all four objects.
            if (editorMesh == null)
                editorMesh = new Mesh();
            if (meshBuilder == null)
                meshBuilder = new MeshBuilder();
			
			if(roadMesh == null)
			{
				roadMesh = new Mesh();
			}
			if (roadMeshBuilder == null)
			{
				roadMeshBuilder = new MeshBuilder();	
			} 
       
            // No previous chunk is passed, so the generators receive null for lastChunk.
            DrawTrack(chunk, null,editorMesh,meshBuilder,roadMesh,roadMeshBuilder);
        }	
	}
	#region Draw Track    
    public static void DrawTrack(TrackChunk chunk, TrackChunk lastChunk,Mesh mesh, MeshBuilder meshBuilder,Mesh roadMesh, MeshBuilder roadMeshBuilder) {
        // Fewer than two waypoints cannot form a track, so nothing is drawn.
        if (chunk.waypoints.Length < 2)
            return;
		
        // The material lookup needs the factory singleton; without it, the preview logs a warning
        // and stops.
        if (TrackMaterialFactory.Instance == null)
        {
            Debug.LogWarning("Track preview works only in 'InGame' scenes");
            return;
        }
		
		// Points are generated from the interpolated waypoints, not from the raw ones.
		TrackPoint[] trackPoints=TrackPointGeneratorDefault.GeneratePointsDefault(chunk.interpolatedWaypoints);
        TrackMaterial material = TrackMaterialFactory.Instance.GetMaterial(chunk.trackType);

        if (trackPoints.Length > 1)
        {		
            // Both builders are pointed at the reusable meshes before any generator runs.
            meshBuilder.ReuseMesh(mesh);
       		roadMeshBuilder.ReuseMesh(roadMesh);

            if (chunk.trackMeshGenerator != null){
				chunk.trackMeshGenerator.GenerateMesh(roadMeshBuilder, trackPoints, material,chunk,lastChunk);
			} 
       			
			// These offsets add up the width of each shoulder strip on their side; the sidewall
			// generator later receives the totals.
			Vector3 sidewallOffset_left = Vector3.zero;
			Vector3 sidewallOffset_right = Vector3.zero;
			// Shoulders are generated only for the Default generator type, which is cast so that
			// per-strip attributes can be set.
			if (chunk.roadShoulderMeshGenerator != null && chunk.roadShoulderMeshGenerator.type == RoadShoulderMeshGeneratorType.Default)
			{
				for (int i = 0; i < material.leftRoadShoulder.Length; ++i)
				{
					float angle = material.leftRoadShoulder[i].angle;
					RoadShoulderMeshGeneratorDefult roadShoulderMeshGeneratorDefault = (RoadShoulderMeshGeneratorDefult)chunk.roadShoulderMeshGenerator;
					// The attribute receives the offset before this strip's width is added, so
					// strip i starts where strip i-1 ended. For example, left widths 1 and 2 at
					// angle 0 give start offsets (0,0,0) and (1,0,0) and a final total of (3,0,0).
					roadShoulderMeshGeneratorDefault.SetRoadShoulderAttribute(true, sidewallOffset_left, i);
					// Each strip advances by its width along a direction in the X-Y plane at the
					// given angle in degrees; 90 degrees points straight up.
					sidewallOffset_left += material.leftRoadShoulder[i].shoulderWidth*new Vector3(Mathf.Cos(Mathf.Deg2Rad * angle), Mathf.Sin(Mathf.Deg2Rad * angle));
					chunk.roadShoulderMeshGenerator.GenerateMesh(meshBuilder, trackPoints, material, chunk, lastChunk);
				}
				
				for (int i = 0; i < material.rightRoadShoulder.Length; ++i)
				{
					float angle = material.rightRoadShoulder[i].angle;
					RoadShoulderMeshGeneratorDefult roadShoulderMeshGeneratorDefault = (RoadShoulderMeshGeneratorDefult)chunk.roadShoulderMeshGenerator;
					roadShoulderMeshGeneratorDefault.SetRoadShoulderAttribute(false, sidewallOffset_right, i);
					sidewallOffset_right += material.rightRoadShoulder[i].shoulderWidth*new Vector3(Mathf.Cos(Mathf.Deg2Rad * angle), Mathf.Sin(Mathf.Deg2Rad * angle));
					chunk.roadShoulderMeshGenerator.GenerateMesh(meshBuilder, trackPoints, material, chunk, lastChunk);
				}
			}
			
			if (chunk.sidewallMeshGenerator != null)
			{
				// Without Default shoulders, both offsets stay zero.
				chunk.sidewallMeshGenerator.Offset(sidewallOffset_left, sidewallOffset_right);
				chunk.sidewallMeshGenerator.GenerateMesh(meshBuilder, trackPoints, material, chunk, lastChunk);
			}
			
			if (chunk.extraSidewallMeshGenerator != null)
				chunk.extraSidewallMeshGenerator.GenerateMesh(meshBuilder, trackPoints, material, chunk, lastChunk);

			if(!roadMeshBuilder.IsEmpty())
			{
				roadMesh = roadMeshBuilder.GetMesh(true);
				// The road uses otherMaterial when the material is marked as open road, and the
				// main material otherwise.
				if(material.isOpenRoadMaterial)
				{
					Graphics.DrawMesh(roadMesh, chunk.position, chunk.rotation,material.otherMaterial, 0);
				}
				else
				{
					Graphics.DrawMesh(roadMesh, chunk.position, chunk.rotation, material.material, 0);
				}
			}else
			{
				roadMeshBuilder.Clear();
			}
			
			if (!meshBuilder.IsEmpty())
            {
				mesh = meshBuilder.GetMesh(true);
				
                // Shoulders and sidewalls always use the main material.
                Graphics.DrawMesh(mesh, chunk.position, chunk.rotation, material.material, 0);
			}else
			{
				meshBuilder.Clear();	
			}
        }
    }    
	#endregion
}
