/*
 * Rewrites the attached Text every frame from the saved Heart count, as a count out of 10 when
 * time is false, otherwise as FULL or a countdown.
 */
using UnityEngine;

public class LifeShow : MonoBehaviour {
	string lifeCount;
	float min;
	int sec;
	public bool time;
	// Use this for initialization
	void Start () {
		lifeCount = gameObject.GetComponent<UnityEngine.UI.Text> ().text;
	}
	
	// Update is called once per frame
	void Update () {
		if (!time) {
			lifeCount = PlayerPrefs.GetInt ("Heart").ToString () + "/10";
			gameObject.GetComponent<UnityEngine.UI.Text> ().text = lifeCount;
		} else if (time) {
			if(PlayerPrefs.GetInt("Heart") >=10){
				lifeCount = "FULL";
				gameObject.GetComponent<UnityEngine.UI.Text> ().text = lifeCount;
			}else if(PlayerPrefs.GetInt("Heart") <10){
				min = Mathf.Floor(PlayerPrefs.GetInt("passTime")/60);
				sec = PlayerPrefs.GetInt("passTime")%60;
				// Counts down from 19:59 using the saved passTime seconds: passTime 75 gives min 1
				// and sec 15, shown as 18:44.
				lifeCount = (19-min).ToString("00")+":"+(59-sec).ToString("00");
				gameObject.GetComponent<UnityEngine.UI.Text> ().text = lifeCount;
			}
		}
	}
}
