/*
 * Holds the retry button, which Awake hides and ShowRetryButton reveals.
 */
using UnityEngine;

public class CSRewardButtonPanelScript : MonoBehaviour {
	protected static CSRewardButtonPanelScript s_Instance;
	public GameObject m_RetryButton;

	public static CSRewardButtonPanelScript Instance{
		get
		{
            if (s_Instance == null)
                Debug.Log("You must add this script to a gameobject!!!");
            return s_Instance;
		}
	}
	void Awake(){
		s_Instance = this;
		// Hidden in Awake, so it is off before any Start runs.
		m_RetryButton.SetActive( false );
	}

    // Use this for initialization
    void Start()
    {
    }

	public void ShowRetryButton(){
		m_RetryButton.SetActive( true );
	}
}
