// Stand-in for the UniSpline plug-in: a polyline path and a mover that coasts along it to a stop.
using UnityEngine;

public class UniSplineComponent : MonoBehaviour
{
    public Vector3[] points = new Vector3[0];

    public Vector3 GetPositionAtDistance(float distance)
    {
        if (points.Length == 0)
        {
            return transform.position;
        }
        Vector3 local = points[points.Length - 1];
        for (int i = 1; i < points.Length; i++)
        {
            float segment = Vector3.Distance(points[i - 1], points[i]);
            if (distance <= segment)
            {
                float t = segment > 0f ? Mathf.Clamp(distance / segment, 0f, 1f) : 0f;
                local = points[i - 1] + (points[i] - points[i - 1]) * t;
                break;
            }
            distance -= segment;
        }
        return transform.TransformPoint(local);
    }
}

public class UniSplineTest : MonoBehaviour
{
    public UniSplineComponent m_spline;
    public float m_position;
    public float m_curspeed;
    public float m_startspeed = 10f;
    public float m_deceleration = 5f;

    public void Init()
    {
        m_position = 0f;
        m_curspeed = m_startspeed;
    }

    protected virtual void Update()
    {
        float dt = Time.deltaTime;
        m_position += m_curspeed * dt;
        m_curspeed = System.Math.Max(0f, m_curspeed - m_deceleration * dt);
        if (m_spline != null)
        {
            transform.position = m_spline.GetPositionAtDistance(m_position);
        }
    }
}
