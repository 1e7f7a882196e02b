/*
 * Swaps between a watch-video button and a money panel, shows an earned amount and passes video
 * requests to TapjoyDelegate. The most recently awakened instance can be reached statically.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoButton : MonoBehaviour
{
	protected static WatchVideoButton s_Instance;
	public static WatchVideoButton Instance
	{
		get {return s_Instance;}
	}
	
	public GameObject WatchVideoBtn;
	public GameObject MoneyPanel;
	public GameObject EarnMoney;
	void Awake ()
	{
		s_Instance = this;
	}
	
	public void ShowPanel()
	{
		WatchVideoBtn.SetActive(false);
		MoneyPanel.SetActive(true);
	}
	/// <summary>
	/// EarnMoney must carry a Text component.
	/// </summary>
	public void ShowMoney(int money)
	{
		EarnMoney.GetComponent<Text>().text = money.ToString();
	}
	
	public void ClosePanel()
	{
		WatchVideoBtn.SetActive(true);
		MoneyPanel.SetActive(false);
	}
	
	public void WatchVd()
	{
		TapjoyDelegate.Instance.ShowDirectPlayVd();
	}
}
