/*
 * Shows the saved high score and the first two stage scores in two parallel sets of labels: legacy
 * UILabel fields and UI Text objects whose values end in "M". ShowPanel and HidePanel tween the
 * legacy anchor between two offsets and toggle an Animator flag on RecordPanel4.6 together, so
 * both sets move in step.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class CSRecordPanelScript : MonoBehaviour {
	protected static CSRecordPanelScript s_Instance;
	public UIAnchor m_AnchorRoot;
	public UILabel m_HighScoreLabel;
	public UILabel m_FirstScoreLabel;
	public UILabel m_SecondScoreLabel;

    public GameObject HighScoreLabel;
    public GameObject FirstScoreLabel;
    public GameObject SecondScoreLabel;

	public static CSRecordPanelScript Instance{
		get
		{
            if (s_Instance == null)
                Debug.Log("You must add this script to a gameobject!!!");
            return s_Instance;
		}
	}
	void Awake(){
		s_Instance = this;
	}

	// Use this for initialization
	void Start () {
		ResetAll();
		// Starts at the hidden offset that HidePanel also uses.
		m_AnchorRoot.pixelOffset = new Vector2( -240, -25 );
	}
	
	public void ResetAll(){
		// Formats to two decimals, so 12.5 shows as "12.50".
		m_HighScoreLabel.text = CSPlayerDataScript.LoadHiScore().ToString("0.00");
        HighScoreLabel.GetComponent<Text>().text = CSPlayerDataScript.LoadHiScore().ToString("0.00")+"M";
		m_FirstScoreLabel.text = "---.--";
		m_SecondScoreLabel.text = "---.--";

        FirstScoreLabel.GetComponent<Text>().text = "---.--M";
        SecondScoreLabel.GetComponent<Text>().text = "---.--M";
	}
	public void SetFirstScore( float Score ){
		m_FirstScoreLabel.text = Score.ToString("0.00");
        FirstScoreLabel.GetComponent<Text>().text = Score.ToString("0.00") + "M";
        // Setting a new first score also blanks the second one.
        m_SecondScoreLabel.text = "---.--";
        SecondScoreLabel.GetComponent<Text>().text = "---.--M";
    }
	public void SetSecondScore( float Score ){
		// The first score is re-read from stage entry 0, not from an earlier SetFirstScore call.
		m_FirstScoreLabel.text = CSGameManager.Instance.m_StageInfo[0].m_Score.ToString("0.00");
        FirstScoreLabel.GetComponent<Text>().text = CSGameManager.Instance.m_StageInfo[0].m_Score.ToString("0.00") + "M";
        m_SecondScoreLabel.text = Score.ToString("0.00");
        SecondScoreLabel.GetComponent<Text>().text = Score.ToString("0.00") + "M";
    }
	public void ShowPanel(){
		HOTween.To( m_AnchorRoot, 0.5f, new TweenParms().Prop("pixelOffset", new Vector2( 25, -25 ) ) );
        // Found by name on each call, so renaming that object breaks both methods.
        GameObject.Find("RecordPanel4.6").GetComponent<Animator>().SetBool("ShowPanel", true);
	}
	public void HidePanel(){
		HOTween.To( m_AnchorRoot, 0.5f, new TweenParms().Prop("pixelOffset", new Vector2( -240, -25 ) ) );
        GameObject.Find("RecordPanel4.6").GetComponent<Animator>().SetBool("ShowPanel", false);
    }
}
