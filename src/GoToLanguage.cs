/*
 * Shows a button area by moving its anchored position to y 0 and showing Panel, and hides it by
 * moving it to y 2000, switching CSStartMenu's button colliders alongside.
 */
using UnityEngine;
using Holoville.HOTween;

public class GoToLanguage : MonoBehaviour {
	public GameObject BtnArea;
	public GameObject Panel;
	GameObject StartBtn;

	public void showBtnArea(){
		CSStartMenu.Instance.CloseButtonCollider();
		BtnArea.GetComponent<RectTransform>().anchoredPosition = new Vector2(15,0);
		Panel.SetActive(true);

	}

	public void closeBtnArea(){
		
		CSStartMenu.Instance.OpenButtonCollider();
		BtnArea.GetComponent<RectTransform>().anchoredPosition = new Vector2(15,2000);
		Panel.SetActive(false);
	}
}
