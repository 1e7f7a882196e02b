/*
 * Runs one hat slot in the outfit menu. DataManager.ReadHatData passes every data row through
 * ReadData, which fills in the name, cost and unlock state before Start draws the slot. A click
 * calls ChangeHatIndex: an unlocked hat is equipped through the player's AttachHat, and a locked
 * one opens a shared panel whose Yes/No buttons are wired to PurchaseThis, GoToCoinMarket or
 * GoToCharactor. Each of those handlers strips every listener and moves the panel back to x 1500.
 * The selected slot is shared between hat buttons only through the "HatButtonIndex" key in
 * PlayerPrefs, and purchases are saved as '1' digits in "HatData".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class ChangeHatButton : MonoBehaviour {

	
	private string Hat_Name;
	/// <summary>
	/// Coin balance parsed from the MoneyCount label in ChangeHatIndex. PurchaseThis subtracts from
	/// this cached value, so the value is only correct after ChangeHatIndex has run.
	/// </summary>
	private int MoneyCount;
	public int Hat_index;
	public GameObject MoneyPanel;
	public GameObject Equip;
	private string HatData;
	private char[] HatDataChar;
	[HideInInspector]
	public int Hat_Unlock;
	public  Sprite UnChoosedSprite;
	public Sprite ChoosedSprite;
	public GameObject OutfitPicture;
	public Sprite UnlockSprite;
	public Sprite LockSprite;
	public GameObject NameText;
	public GameObject CostText;
	int Hat_Cost;
	/// <summary>
	/// Local copy of the persisted "HatButtonIndex". It is compared with Hat_index to decide which
	/// button shows the chosen sprite and the Equip marker.
	/// </summary>
	int HatButtonIndex;
	string InfoText;

	//主角
	private GameObject player;

	//角色Hat
	GameObject[] hats;
	
	void Awake(){
		if(PlayerPrefs.HasKey("HatButtonIndex")){
			HatButtonIndex = PlayerPrefs.GetInt("HatButtonIndex");
		}
		else{
			PlayerPrefs.SetInt("HatButtonIndex", 99);//未有任何ChangeHatButton被選中,無法找到正確data會使其恆為未選中(預設)
			HatButtonIndex = PlayerPrefs.GetInt("HatButtonIndex");
		}
	}
	/// <summary>
	/// Start runs after the Awake of every scene object, so DataManager.Awake has already called
	/// ReadData and Hat_Unlock holds the saved state here.
	/// </summary>
	void Start () {
		if(Hat_Unlock == 0 || Hat_Unlock == 2){
			OutfitPicture.GetComponent<Image>().sprite = LockSprite;
			Equip.SetActive(false);
		}
		else if(Hat_Unlock == 1){
			MoneyPanel.SetActive(false);
		}
		
		if(HatButtonIndex != Hat_index  && Hat_Unlock == 1){//未选中且解锁
			gameObject.GetComponent<Image>().sprite = UnChoosedSprite;
			Equip.SetActive(false);
		}
		else if(HatButtonIndex == Hat_index){//选中
			Equip.SetActive(true);
			gameObject.GetComponent<Image>().sprite = ChoosedSprite;
		}

	}

	/// <summary>
	/// DataManager calls this for every data row on every hat button, so each button keeps only the
	/// row whose first column parses to its own Hat_index. A non-numeric index throws in int.Parse.
	/// When HatUnlock is 2, the cost label is left as it was.
	/// </summary>
	public void ReadData(string HatIndex, string HatName, int HatCost, int HatUnlock) {
		if (Hat_index == int.Parse(HatIndex)){
			Hat_Name = HatName;
			Hat_Cost = HatCost;
			Hat_Unlock = HatUnlock;
			NameText.GetComponent<Text>().text = Hat_Name;

			if(Hat_Unlock == 0){
				CostText.GetComponent<Text>().text =  Hat_Cost.ToString();
			}
			else if(Hat_Unlock == 1){
				CostText.GetComponent<Text>().text =  string.Empty;
			}
		}
	}

	/// <summary>
	/// Records this hat as the selected index and refreshes all hat buttons before asking AttachHat
	/// to remove the hat with this index.
	/// </summary>
	public void NoEquip()
	{
		//查找場景中Player的位置，用來綁定位置和換購換上衣服的function
		FindCurrentGameObject();
		ChangeButtonSprite();
		player.GetComponent<AttachHat>().NoEquipHat(Hat_index);
	}
	
	public void ChangeHatIndex()
	{
		//查找場景中Player的位置，用來綁定位置和換購換上衣服的function
		FindCurrentGameObject();
		
		if(Hat_Unlock == 1){
			player.GetComponent<AttachHat>().EquipHat(Hat_index);
			ChangeButtonSprite();
		}
		else if(Hat_Unlock == 0){
			// The balance comes from the on-screen label, which DataManager filled from
			// "PlayerMoney", so a label that is not a plain integer throws here.
			MoneyCount = int.Parse(GameObject.Find("MoneyCount").GetComponent<Text>().text);
			
			if(MoneyCount >= Hat_Cost){
				InfoText = GameObject.Find(gameObject.name+"Name").GetComponent<Text>().text;
				GameObject.Find("PurchasePanelName").GetComponent<Text>().text = InfoText;
				InfoText = Hat_Cost.ToString();
				GameObject.Find("PurchaseCoin").GetComponent<Text>().text = InfoText;

				// Panels are shown by moving them to (2, 5) and hidden by moving them to x 1500.
				// The handlers added below are removed again by the method they call.
				GameObject.Find("PurchasePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(2, 5);
				GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.AddListener(() => {gameObject.GetComponent<ChangeHatButton>().PurchaseThis(true); CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);});
			    GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.AddListener(() => {gameObject.GetComponent<ChangeHatButton>().PurchaseThis(false); CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);});
				
			}
			else if(MoneyCount < Hat_Cost){
				GameObject.Find("GoToCoinMarketPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(2, 5);
				GameObject.Find("GoToCoinMarketYes").GetComponent<Button>().onClick.AddListener(() => {gameObject.GetComponent<ChangeHatButton>().GoToCoinMarket(true); CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);});
			    GameObject.Find("GoToCoinMarketNo").GetComponent<Button>().onClick.AddListener(() => {gameObject.GetComponent<ChangeHatButton>().GoToCoinMarket(false); CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);});
			}
		}
		else if(Hat_Unlock == 2){
			//購買套裝內物品
			GameObject.Find("GoToCharactorPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(2, 5);
			GameObject.Find("GoToCharactorYes").GetComponent<Button>().onClick.AddListener(() => {gameObject.GetComponent<ChangeHatButton>().GoToCharactor(true);});
			GameObject.Find("GoToCharactorNo").GetComponent<Button>().onClick.AddListener(() => {gameObject.GetComponent<ChangeHatButton>().GoToCharactor(false); CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);});
		}
	}
	/// <summary>
	/// Relies on MoneyCount having been read in ChangeHatIndex. With a label of 500 and a cost of
	/// 300, both the label and "PlayerMoney" become 200, and this hat's HatData digit becomes '1'.
	/// </summary>
	public void PurchaseThis(bool purchase){//購買鎖上的物品
		if(purchase){
			MoneyPanel.SetActive(false);
			MoneyCount = MoneyCount - Hat_Cost;
			
			GameObject.Find("MoneyCount").GetComponent<Text>().text = MoneyCount.ToString();
			GameObject.Find("MoneyCount").GetComponent<Animator>().SetTrigger("Scale");
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CoinSound);

			Hat_Unlock = 1;
			// SaveData writes MoneyCount as "PlayerMoney", so the subtraction above must come
			// before this call.
			SaveData();
			CostText.GetComponent<Text>().text =  string.Empty;
			OutfitPicture.GetComponent<Image>().sprite = UnlockSprite;

			GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("PurchasePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 5);
			
		}
		else if(!purchase){
			GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("PurchasePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 5);
		}	
	}
	
	/// <summary>
	/// Unlocks without charging coins. SaveData writes the balance on the MoneyCount label back as
	/// PlayerMoney.
	/// </summary>
	public void UnlockThis(){
		MoneyPanel.SetActive(false);

		Hat_Unlock = 1;
		MoneyCount = int.Parse(GameObject.Find("MoneyCount").GetComponent<Text>().text);
		SaveData();
		OutfitPicture.GetComponent<Image>().sprite = UnlockSprite;
		CostText.GetComponent<Text>().text =  string.Empty;
	}
	public void GoToCoinMarket(bool Move){	
		if(Move){
			//換頁到CoinMarket
			FindCurrentGameObject();
			player.transform.position = new Vector3(100, 0.4f, -1.1f);
			// GameObject.Find returns only active objects, so OutfitMenu is looked up here and
			// deactivated only as the last step. After that it can no longer be found by name.
			GameObject.Find("OutfitMenu").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 0);
			GameObject.Find("CoinStoreMenu").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

			GameObject.Find("GoToCoinMarketYes").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("GoToCoinMarketNo").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("GoToCoinMarketPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 5);
			//隱藏衣服區
			GameObject.Find("OutfitMenu").SetActive(false);
		}
		else if(!Move){
			//隱藏此panel
			GameObject.Find("GoToCoinMarketYes").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("GoToCoinMarketNo").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("GoToCoinMarketPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 5);
		}	
	}
	
	public void GoToCharactor(bool Move){//換頁至角色選擇區
		if(Move){
			//換頁到Charactor
			FindCurrentGameObject();
			player.transform.position = new Vector3(100, 0.4f, -1.1f);
			GameObject.Find("OutfitMenu").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 0);
			
			GameObject.Find("GoToCharactorYes").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("GoToCharactorNo").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("GoToCharactorPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 5);
			
			// Invoking the click runs the listeners of CharButton as if the user had pressed it.
			// For the button named "CH00HA02", the "Mizuki" button is pressed as well.
			GameObject.Find("CharButton").GetComponent<Button>().onClick.Invoke();
			if(gameObject.name == "CH00HA02"){
				GameObject.Find("Mizuki").GetComponent<Button>().onClick.Invoke();
			}
			
			//隱藏衣服區
			GameObject.Find("OutfitMenu").SetActive(false);
		}
		else if(!Move){
			GameObject.Find("GoToCharactorYes").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("GoToCharactorNo").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("GoToCharactorPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 5);
		}
	}
	
	/// <summary>
	/// The local hats always starts null, so the lookup runs on every call. It finds only active
	/// objects tagged "Hat", and each of them must carry a ChangeHatButton. This button's own
	/// UnChoosedSprite is applied to the others, and locked, unselected buttons are not touched by
	/// the first test.
	/// </summary>
	public void ChangeButtonSprite(){
		GameObject[] hats = null;
		
		PlayerPrefs.SetInt("HatButtonIndex", Hat_index);//重新指定HatButtonIndex
		HatButtonIndex = PlayerPrefs.GetInt("HatButtonIndex");
		PlayerPrefs.Save();
		
		if (hats == null){
			hats = GameObject.FindGameObjectsWithTag("Hat");
		}
		
		foreach(GameObject hat in hats){
			if(hat.GetComponent<ChangeHatButton>().Hat_index != HatButtonIndex  && hat.GetComponent<ChangeHatButton>().Hat_Unlock == 1){//刷新全部的hat的圖片選中狀態
				hat.GetComponent<Image>().sprite = UnChoosedSprite;
				hat.GetComponent<ChangeHatButton>().Equip.SetActive(false);
			}
			if(hat.GetComponent<ChangeHatButton>().Hat_index != HatButtonIndex  && hat.GetComponent<ChangeHatButton>().Hat_index == 99){//刷新全部的hat的圖片選中狀態
				hat.GetComponent<Image>().sprite = UnChoosedSprite;
				hat.GetComponent<ChangeHatButton>().Equip.SetActive(false);
			}
			if(HatButtonIndex == hat.GetComponent<ChangeHatButton>().Hat_index){
				hat.GetComponent<ChangeHatButton>().Equip.SetActive(true);
				// The chosen sprite goes on this button, which was just recorded as selected, and
				// not on the loop's hat.
				gameObject.GetComponent<Image>().sprite = ChoosedSprite;
			}
		}
	}
	
	/// <summary>
	/// Re-reads the persisted index each time the button becomes active, so a selection made while
	/// it was hidden shows when the menu is opened again.
	/// </summary>
	void OnEnable(){
		HatButtonIndex = PlayerPrefs.GetInt("HatButtonIndex");
		if(GetComponent<ChangeHatButton>().Hat_index!= HatButtonIndex && GetComponent<ChangeHatButton>().Hat_Unlock == 1){
			GetComponent<Image>().sprite = UnChoosedSprite;
			GetComponent<ChangeHatButton>().Equip.SetActive(false);
		}
		if(GetComponent<ChangeHatButton>().Hat_index != HatButtonIndex  && GetComponent<ChangeHatButton>().Hat_index == 99){
			GetComponent<Image>().sprite = UnChoosedSprite;
			GetComponent<ChangeHatButton>().Equip.SetActive(false);
		}
		if(HatButtonIndex == GetComponent<ChangeHatButton>().Hat_index){
			GetComponent<ChangeHatButton>().Equip.SetActive(true);
			gameObject.GetComponent<Image>().sprite = ChoosedSprite;
		}
	} 

	
	/// <summary>
	/// Leaves player null when no object is tagged "Player", and the callers then fail on
	/// GetComponent or transform.
	/// </summary>
	private void FindCurrentGameObject()
	{
		player = null;
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	/// <summary>
	/// Rewrites one digit of "HatData": with "02000000000000" and Hat_index 3, the result is
	/// "02010000000000". Hat_index must be below the string's length or the array write throws. The
	/// coin balance is saved in the same flush.
	/// </summary>
	void SaveData(){
		PlayerPrefs.SetString("PlayerMoney", MoneyCount.ToString());
		
		HatData = PlayerPrefs.GetString("HatData");
		HatDataChar = HatData.ToCharArray();
		
		HatDataChar[Hat_index] = '1';
		
		StringBuilder tempsb = new StringBuilder();
		for (int i = 0; i < HatDataChar.Length; ++i)
		{
			tempsb.Append(HatDataChar[i]);
		}
		PlayerPrefs.SetString("HatData", tempsb.ToString());
		PlayerPrefs.Save();
	}
}
