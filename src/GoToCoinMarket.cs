/*
 * Switches to the coin store. currentMenuOut slides the character and outfit menus to x 1500, and
 * nextMenuIn moves the tagged player to a fixed distant position before activating and centring
 * CoinStoreMenu.
 */
using UnityEngine;

public class GoToCoinMarket : MonoBehaviour {
	//换购需要转移的位置
	private GameObject player;
	public GameObject CharactorMenu;
	public GameObject OutfitMenu;
	public GameObject CoinStoreMenu;

	public void currentMenuOut(){
		CharactorMenu.GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 0);
		OutfitMenu.GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 0);
	}
	public void nextMenuIn(){
		//查找场景中Player的位置，用来绑定位置和换洗衣服的function
		FindCurrentGameObject();
		player.transform.position = new Vector3(100, 0.4f, -1.1f);
		
		CoinStoreMenu.SetActive(true);
		CoinStoreMenu.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
	}
	private void FindCurrentGameObject()
	{
		player = null;
		player = GameObject.FindGameObjectWithTag("Player");
	}
}
