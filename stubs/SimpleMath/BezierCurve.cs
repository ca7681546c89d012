// Stand-in for SimpleMath.BezierCurve: a cubic Bezier curve through four points, and the control
// point helper the callers use.
using UnityEngine;

namespace SimpleMath
{
    public class BezierCurve
    {
        Vector3 m_P0, m_P1, m_P2, m_P3;

        public BezierCurve(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
        {
            m_P0 = p0;
            m_P1 = p1;
            m_P2 = p2;
            m_P3 = p3;
        }

        /// <summary>
        /// The point at t along the cubic curve (t = 0 the start, t = 1 the end).
        /// </summary>
        public Vector3 GetPointAtTime(float t)
        {
            float u = 1 - t;
            return m_P0 * (u * u * u) + m_P1 * (3 * u * u * t) + m_P2 * (3 * u * t * t) + m_P3 * (t * t * t);
        }

        /// <summary>
        /// A control point: the point at t1 along the line from start to end, moved sideways by
        /// t2 times the line's length (perpendicular to it in the x-y plane, to the left).
        /// </summary>
        public static Vector3 GetOffsetPoint(Vector3 start, Vector3 end, float t1, float t2)
        {
            Vector3 line = end - start;
            Vector3 side = new Vector3(-line.y, line.x, 0);
            return start + line * t1 + side * t2;
        }
    }
}
