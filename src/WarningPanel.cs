/*
 * Shows a warning panel until it is confirmed, and stores the choice in the PlayerPrefs key
 * Warning, where 1 means show and 0 means hidden.
 */
using UnityEngine;

public class WarningPanel : MonoBehaviour
{
	public bool test;
	// Use this for initialization
	void Start ()
	{
		// Test mode erases every saved preference, then sets the money value and shows the warning
		// again.
		if(test)
		{
			//清理記憶體資料
			PlayerPrefs.DeleteAll();
			//設定資料
			PlayerPrefs.SetString("PlayerMoney", "2000");
			PlayerPrefs.SetInt("Warning",1);
		}
		if(PlayerPrefs.HasKey("Warning"))
		{
			this.gameObject.SetActive(PlayerPrefs.GetInt("Warning") == 1);
		}
		else
		{
			PlayerPrefs.SetInt("Warning",1);
			this.gameObject.SetActive(true);
		}
	}
	
	public void Confirm()
	{
		PlayerPrefs.SetInt("Warning",0);
		PlayerPrefs.Save();
		
		CSStartMenu.Instance.OpenButtonCollider();
		this.gameObject.SetActive(false);
	}
}
