/*
 * Each click flips ClickTest and, in either state, calls CSAthlete.Instance.Athlete(0).
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {

	bool ClickTest;

	void OnClick(){

		if (ClickTest) {

			ClickTest = false;
			CSAthlete.Instance.Athlete(0);
		} else {

			ClickTest = true;
			CSAthlete.Instance.Athlete(0);
		}
	}
}
