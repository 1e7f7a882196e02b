/*
 * Fills in one stage's result row on the reward screen for both the legacy UILabel fields and UI
 * Text objects found by name. A success shows the score with two decimals and a fail shows FAIL!.
 * For stages 1 to 3, the ordinal labels are set and the matching per-stage score label is written.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSRewardStageScoreScript : MonoBehaviour {
	public STAGE_TYPE		m_Type;
	public UILabel	m_StageCountLabel;
	public UILabel	m_StageNumLabel;
	public UILabel	m_StageScoreLabel;

    public UILabel m_MeterLabel;
    
    /// <summary>
    /// Stage kinds that can be selected in the editor for m_Type.
    /// </summary>
    public enum STAGE_TYPE{
		NONE,
		NORMAL_STAGE,
		FINAL_STAGE,
		CALCULATE
	}
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// A failed stage hides the meter unit and shows FAIL! on its stage label too. Only stage counts
	/// 1 to 3 update the stage labels.
	/// </summary>
	public void SetScoreInfo( int StageCount, float Score, bool Success ){
        string l_n = GameObject.Find("DataManager").GetComponent<uGUILocalize>().CurrentLanguage;
		
        if( Success ){
			// A score of 7.5 shows as "7.50" here and as "7.50 M" on the UI Text label.
			m_StageScoreLabel.text = Score.ToString("0.00");
            GameObject.Find("StageScoreLabel").GetComponent<Text>().text = Score.ToString("0.00")+" M";
        }else{
			m_StageScoreLabel.text = "FAIL!";

            GameObject.Find("StageScoreLabel").GetComponent<Text>().text = "FAIL!";
            // Hidden on fail, and nothing in this class shows it again.
            m_MeterLabel.gameObject.SetActive(false);
		}
		if( StageCount == 1 ){
			m_StageCountLabel.text = "1";

			m_StageNumLabel.text = "st";

            // The shared count and suffix labels copy their text from the per-stage label objects,
            // so those objects supply the shown wording.
            GameObject.Find("StageCountLabel").GetComponent<Text>().text = GameObject.Find("1stStageCountLabel").GetComponent<Text>().text;
            GameObject.Find("StageNumLabel").GetComponent<Text>().text = GameObject.Find("1stStageNumLabel").GetComponent<Text>().text;
            GameObject.Find("1stStageScoreLabel").GetComponent<Text>().text = Success ? Score.ToString("0.00")+" M" : "FAIL!";
		}else if( StageCount == 2 ){
			m_StageCountLabel.text = "2";
			m_StageNumLabel.text = "nd";

            GameObject.Find("StageCountLabel").GetComponent<Text>().text = GameObject.Find("2ndStageCountLabel").GetComponent<Text>().text;
            GameObject.Find("StageNumLabel").GetComponent<Text>().text = GameObject.Find("2ndStageNumLabel").GetComponent<Text>().text;
            GameObject.Find("2ndStageScoreLabel").GetComponent<Text>().text = Success ? Score.ToString("0.00") + " M" : "FAIL!";
        }else if( StageCount == 3 ){
			m_StageCountLabel.text = "3";
			m_StageNumLabel.text = "rd";

            GameObject.Find("StageCountLabel").GetComponent<Text>().text = GameObject.Find("3rdStageCountLabel").GetComponent<Text>().text;
            GameObject.Find("StageNumLabel").GetComponent<Text>().text = GameObject.Find("3rdStageNumLabel").GetComponent<Text>().text;
            GameObject.Find("3rdStageScoreLabel").GetComponent<Text>().text = Success ? Score.ToString("0.00") + " M" : "FAIL!";

        }

    }

}
