/*
 * Draws a gizmo arrow, in edit mode as well, from the object along its forward axis and length
 * units long. Its two barbs each reach a quarter of length back and sideways from the tip; for
 * example, with length 2 each barb reaches 0.5 back and 0.5 to one side.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ArrowEditorBehavior : MonoBehaviour
{
    public float length = 2f;

    public void OnDrawGizmos()
    {
        Vector3 start = transform.position;
        Vector3 end = start + transform.rotation * Vector3.forward * length;
        Gizmos.DrawLine(start, end);
        Gizmos.DrawLine(end, end + transform.rotation * new Vector3(-0.25f, 0, -0.25f) * length);
        Gizmos.DrawLine(end, end + transform.rotation * new Vector3(0.25f, 0, -0.25f) * length);
    }
}
