using UnityEngine;

public class CSFlyHammerScript : MonoBehaviour {

    #region "Public member variables"
    public GameObject m_Hammer;

    public GameObject m_MaxEffect;
    public GameObject m_MidEffect;
    public GameObject m_MinEffect;
    #endregion

    private float m_ShakeY;

	
	void Awake ()
    {
        m_MaxEffect.SetActive(false);
        m_MidEffect.SetActive(false);
        m_MinEffect.SetActive(false);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // x is reset to 0 and the last frame's y jitter is taken off before the new jitter, so the
        // hammer shakes around the centre line and its height rather than drifting.
        Vector3 pos = m_Hammer.transform.position;
        pos.x = 0.0f;
        pos.y -= m_ShakeY;
        // Jitter is up to 0.025 on each axis, redrawn every frame.
        float shakeX = Random.Range(-0.025f, 0.025f);
        float shakeY = Random.Range(-0.025f, 0.025f);
        pos.x += shakeX;
        pos.y += shakeY;
        m_ShakeY = shakeY;
        m_Hammer.transform.position = pos;
	}

    /// <summary>
    /// Picks one power effect by speed: 50 to under 67 min, 67 to under 84 mid, 84 and up max;
    /// below 50 none.
    /// </summary>
    public void SetEffect(float ThrowSpeed)
    {
        if (ThrowSpeed >= 50.0f &&
            ThrowSpeed <  67.0f)
        {
            m_MaxEffect.SetActive(false);
            m_MidEffect.SetActive(false);
            m_MinEffect.SetActive(true);
        }

        else if (ThrowSpeed >= 67.0f &&
            ThrowSpeed <  84.0f)
        {
            m_MaxEffect.SetActive(false);
            m_MidEffect.SetActive(true);
            m_MinEffect.SetActive(false);
        }

        else if (ThrowSpeed >= 84.0f)
        {
            m_MaxEffect.SetActive(true);
            m_MidEffect.SetActive(false);
            m_MinEffect.SetActive(false);
        }

        else
        {
            // Below 50, and for NaN, every effect is switched off.
            m_MaxEffect.SetActive(false);
            m_MidEffect.SetActive(false);
            m_MinEffect.SetActive(false);
        }
    }
}
