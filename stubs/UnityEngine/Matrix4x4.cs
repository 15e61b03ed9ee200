// Stand-in for Unity's engine: Matrix4x4.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        /// <summary>
        /// Columns hold three rows here; Unity's matrix also has a fourth, (0,0,0,1) after TRS.
        /// </summary>
        public Vector3 column0, column1, column2, column3;

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4 { column0 = q * Vector3.right * s.x, column1 = q * Vector3.up * s.y, column2 = q * Vector3.forward * s.z, column3 = pos };
        }
    }
}
