/*
 * Opens the dressing room and clears the reward panel, and DressingPanelBack reverses both steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToDressButton : MonoBehaviour {
	
	public GameObject DressingPanel;
	public GameObject DressingRoom;
	public GameObject playButton;
	public GameObject backButton;

	//换装需要转移的场景
	private GameObject player;
	GameObject RewardPanel;
	private Vector3 _PanelPosition;  // dressing panel position

	// Use this for initialization
	void Start () {
		// The starting position is cached because DressingPanelBack moves the panel to x 1000, and
		// ShowDressing puts it back here.
		_PanelPosition = DressingPanel.GetComponent<Transform>().position;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	//show the dressing room
	public void ShowDressing(){
		// hide button
		gameObject.GetComponent<Animator>().SetBool("DressButtonShow", false);
		DressingRoom.SetActive(true);
		playButton.SetActive(false);
		backButton.SetActive(true);
		DressingPanel.GetComponent<Transform>().position = _PanelPosition;
	}
	
	public void ChangeCloth()
	{
		// Pushes the reward panel to x 1000 and sets the player's ChangeCloth parameter to 0.
		// DressingPanelBack later replaces that value with the saved "Result".
		RewardPanel = GameObject.FindGameObjectWithTag("RewardPanel");
		RewardPanel.GetComponent<Transform>().position = new Vector3(1000, 0, 0);
		
		player = GameObject.FindGameObjectWithTag("Player");//查找場景中Player的位置，用來換洗衣服的function
		player.GetComponent<Animator>().SetInteger("ChangeCloth", 0);	
	}
}
