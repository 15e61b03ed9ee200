/*
 * Returns one of three shared interpolator instances by type, giving the linear one for the linear
 * type and for any unlisted value; every caller gets the same object for a type.
 */
using UnityEngine;


public class WaypointInterpolatorFactory {

    private static WaypointInterpolatorCubicHermitSpline cspline = new WaypointInterpolatorCubicHermitSpline();
    private static WaypointInterpolatorLineal lineal = new WaypointInterpolatorLineal();
    private static WaypointInterpolatorDeCasteljau decasteljau = new WaypointInterpolatorDeCasteljau();

    public static WaypointInterpolator GetInterpolator(WaypointInterpolatorType type)
    {
        switch (type)
        {
            case WaypointInterpolatorType.三次插值样条曲线:
                return cspline;
            case WaypointInterpolatorType.直线:
                return lineal;
            case WaypointInterpolatorType.贝塞尔曲线:
                return decasteljau;
            default:
                return lineal;
        }
    }

}
