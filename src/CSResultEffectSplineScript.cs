using UnityEngine;

public class CSResultEffectSplineScript : UniSplineTest {
    // Update is called once per frame
    protected override void Update () {
        base.Update();
        // Destroys the effect once it has moved along the spline and come to a stop.
        if (m_curspeed <= 0.0f && m_position > 0.0f)
            Destroy(gameObject);
    }
}
