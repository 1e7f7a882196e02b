/*
 * Fills in a dialog's title and message and lays out its yes and no buttons for the requested
 * combination.
 */
using UnityEngine;

public class CSDialogSystemScript : MonoBehaviour {

    public UILabel m_DialogInfo;

    public UILabel m_DialogTitle;

    public GameObject m_YesButton;
    public GameObject m_NoButton;
    public enum YESNOBUTTON
    {
        YES_BUTTON = 0,
        NO_BUTTON,
        YESNO_BUTTON
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The whole hierarchy is activated first, so a button hidden by an earlier call comes back if
    /// it sits under this object. With two buttons they sit 60 units either side of centre at
    /// height -165; a single button is centred and the other is hidden.
    /// </summary>
    public void ShowDialog(string title, string info, YESNOBUTTON type)
    {
        gameObject.SetActiveRecursively(true);

        m_DialogInfo.text = info;
        m_DialogTitle.text = title;

        if (type == YESNOBUTTON.YESNO_BUTTON)
        {
            m_YesButton.transform.localPosition = new Vector3(-60, -165, 0);
            m_NoButton.transform.localPosition = new Vector3(60, -165, 0);
        }
        else if (type == YESNOBUTTON.YES_BUTTON)
        {
            m_YesButton.transform.localPosition = new Vector3(0, -165, 0);
            m_NoButton.SetActiveRecursively(false);
        }
        else if (type == YESNOBUTTON.NO_BUTTON)
        {
            m_NoButton.transform.localPosition = new Vector3(0, -165, 0);
            m_YesButton.SetActiveRecursively(false);
        }
    }
}
