/*
 * Sets the attached Animator's InfoPanelIn bool, which its transitions read, true or false.
 */
using UnityEngine;

public class InfoPanel : MonoBehaviour {

	public void InfoPanelIn(){
		gameObject.GetComponent<Animator>().SetBool("InfoPanelIn", true);
	}

	public void InfoPanelOut(){
		gameObject.GetComponent<Animator>().SetBool("InfoPanelIn", false);
	}
}
