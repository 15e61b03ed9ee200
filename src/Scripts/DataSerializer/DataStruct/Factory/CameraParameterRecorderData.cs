/// <summary>
/// Adds no members, being a DefaultDataSerializableFactory fixed to CameraParameterRecorderData.
/// </summary>
public class CameraParameterRecorderFactory : DefaultDataSerializableFactory<CameraParameterRecorderData>
{
}
