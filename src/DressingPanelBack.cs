/*
 * Closes the dressing room. It restores the player's "ChangeCloth" animation value from the saved
 * "Result" (0 if missing), shows the play and dress buttons, moves the panel away, returns the
 * reward panel to the origin and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class DressingPanelBack : MonoBehaviour {

	public	GameObject DressingPanel;
	public GameObject DressingRoom;
	public GameObject playButton;
	public GameObject GoToDressButton;

	public void Back () {
		GoToDressButton.GetComponent<Animator>().SetBool("DressButtonShow", true);
		GameObject.FindWithTag("Player").GetComponent<Animator>().SetInteger("ChangeCloth", PlayerPrefs.GetInt("Result"));
		playButton.SetActive(true);
		DressingPanel.gameObject.transform.position = new Vector3(1000, 0, 0);
		DressingRoom.gameObject.SetActive(false);
		GameObject.FindGameObjectWithTag("RewardPanel").transform.position = new Vector3(0, 0, 0);
		this.gameObject.SetActive(false);
	}
}
