/*
 * Controls the strip of Hair, Clothes and Hats tab buttons. The Animator bool "DownButtonArea"
 * slides the strip in or out. FocusBtn enlarges the chosen tab through "BigBtn" and makes only
 * that tab non-interactable, so it cannot be pressed again. A static Instance points at the most
 * recently awakened copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownButtonArea : MonoBehaviour {
	public GameObject Hair;
	public GameObject Clothes;
	public GameObject Hats;
	[HideInInspector]
	public string BtnName;
	/// <summary>
	/// Overwritten in every Awake, so when there are several copies the last one to wake wins.
	/// </summary>
	protected static DownButtonArea s_Instance;
	public static DownButtonArea Instance {
		get {
			return s_Instance;
		}
	}
	void Awake () {
		s_Instance = this;
	}
	
	public void DownButtonAreaIn () {
		GetComponent<Animator>().SetBool("DownButtonArea", true);
	}
	public void DownButtonAreaOut () {
		GetComponent<Animator>().SetBool("DownButtonArea", false);
	}
	
	/// <summary>
	/// Accepts "Hair", "Cloth" or "Accessory". Any other string is stored in BtnName but leaves the
	/// buttons unchanged.
	/// </summary>
	public void FocusBtn(string Btn){
		BtnName = Btn;
		if(BtnName == "Hair"){
			Hair.GetComponent<Animator>().SetBool("BigBtn", true);
			Clothes.GetComponent<Animator>().SetBool("BigBtn", false);
			Hats.GetComponent<Animator>().SetBool("BigBtn", false);
			Hair.GetComponent<Button>().interactable = false;
			Clothes.GetComponent<Button>().interactable = true;
			Hats.GetComponent<Button>().interactable = true;
		}
		else if(BtnName == "Cloth"){
			Hair.GetComponent<Animator>().SetBool("BigBtn", false);
			Clothes.GetComponent<Animator>().SetBool("BigBtn", true);
			Hats.GetComponent<Animator>().SetBool("BigBtn", false);
			Hair.GetComponent<Button>().interactable = true;
			Clothes.GetComponent<Button>().interactable = false;
			Hats.GetComponent<Button>().interactable = true;
		}
		else if(BtnName == "Accessory"){
			Hair.GetComponent<Animator>().SetBool("BigBtn", false);
			Clothes.GetComponent<Animator>().SetBool("BigBtn", false);
			Hats.GetComponent<Animator>().SetBool("BigBtn", true);
			Hair.GetComponent<Button>().interactable = true;
			Clothes.GetComponent<Button>().interactable = true;
			Hats.GetComponent<Button>().interactable = false;
		}
	}

	/// <summary>
	/// Every enable resets the focus to the Hair tab without updating BtnName, so BtnName can still
	/// hold the previous tab.
	/// </summary>
	void OnEnable(){
		Hair.GetComponent<Animator>().SetBool("BigBtn", true);
		Clothes.GetComponent<Animator>().SetBool("BigBtn", false);
		Hats.GetComponent<Animator>().SetBool("BigBtn", false);
		Hair.GetComponent<Button>().interactable = false;
		Clothes.GetComponent<Button>().interactable = true;
		Hats.GetComponent<Button>().interactable = true;
	} 
}
