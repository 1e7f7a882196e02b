/*
 * Switches menu panels by anchored position, pushing currentMenu out to x 1500 and bringing
 * nextMenu to the origin, and sets the Player-tagged object to one of three fixed poses.
 */
using UnityEngine;

public class MenuUI : MonoBehaviour {
	public GameObject currentMenu;
	public GameObject nextMenu;

	public void currentMenuOut(){
		currentMenu.GetComponent<RectTransform>().anchoredPosition = new Vector2(1500,0);
	}

	public void nextMenuIn(){
		nextMenu.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
	}

	/// <summary>
	/// Turns the player 163 degrees and moves it to x -0.4, nearer the camera at z -1.5 than the
	/// menu pose.
	/// </summary>
	public void OutfitPosition(){
		Quaternion angle = Quaternion.identity;
		angle.eulerAngles = new Vector3 (0, 163, 0);
		// FindGameObjectWithTag returns null when no Player-tagged object exists, so this then
		// throws.
		GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ().position = new Vector3 (-.4f,.4f,-1.5f);
		GameObject.FindGameObjectWithTag ("Player").transform.rotation = angle;

	}
	public void MenuPosition(){
		Quaternion angle = Quaternion.identity;
		angle.eulerAngles = new Vector3 (0, 180, 0);
		GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ().position = new Vector3 (0, .2f, -1.1f);
		GameObject.FindGameObjectWithTag ("Player").transform.rotation = angle;
	}
	/// <summary>
	/// Puts the player at x 100, far from the other two poses at x 0 and -0.4.
	/// </summary>
	public void CharPosition(){
		Quaternion angle = Quaternion.identity;
		angle.eulerAngles = new Vector3 (0, 180, 0);
		GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ().position = new Vector3 (100, .4f, -1.1f);
		GameObject.FindGameObjectWithTag ("Player").transform.rotation = angle;
	}
}
