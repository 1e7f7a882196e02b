/*
 * A Unity UI button for one character in a selection menu. ReadData fills its name, cost, unlock
 * flag, four size values and skin colour when the given index matches Charactor_Index. Start and
 * Update compare Charactor_Index with the PlayerPrefs key "CharactorButtonIndex" to set the
 * Animator bool "Choosed" and the button tint. ChoosedThis writes that key and then either applies
 * the character to the object tagged "Player", or slides a purchase or coin-market panel on screen
 * with listeners that call PurchaseThis or GoToCoinMarket. The state shared with other code is
 * PlayerPrefs, the CSAudioManager sound list and the CSGameManager size and colour arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeCharactorButton : MonoBehaviour {

	/// <summary>
	/// Scratch copies of the "CharactorData" preference, used only inside SaveData.
	/// </summary>
	private string CharactorData;
	private char[] CharactorDataChar;

	public int Charactor_Index; // 這個角色找編號
	public int Face_Index;//滿女找角色臉(BuildIn/Models/CharactorModel)
	public GameObject Charactor_Name; // 按鈕上的文字
	/// <summary>
	/// Four values filled by ReadData. They are passed to ChangeBreastSize by position 0–3 and
	/// copied into CSGameManager.Charactor_Size.
	/// </summary>
	private float[] Charactor_Size = new float[4];

	/// <summary>
	/// Stays 100 until ReadData supplies a cost.
	/// </summary>
	private int Charactor_Cost = 100; // 這個滿女的價錢
	/// <summary>
	/// 0 means locked and 1 means unlocked. Any other value matches none of the branches below, so
	/// tint, coin icon and panel text are left as they are.
	/// </summary>
	private int Charactor_Unlock = 0; // 這個滿女是否有被解鎖
	public GameObject Charactor_Panel; // 選擇角色時面板上的文字
	public GameObject CoinIcon; // 金錢圖標

	public GameObject Charactor_Hair; // 角色的頭髮
	public GameObject Charactor_Clothes; // 角色的依服
	public GameObject Charactor_hat; // 角色的帽子
	public AudioClip[] Charactor_Voice;//角色配音
	/// <summary>
	/// Stored on a 0–255 scale and divided by 255 before use. For example, 204 becomes 0.8. The
	/// default is white.
	/// </summary>
	private float[] ColorRGB = new float[] { 255, 255, 255 }; //角色膚色
	
	void Start () {
		// With no saved choice, index 3 becomes the selected character.
		if (!PlayerPrefs.HasKey ("CharactorButtonIndex")) {          
			PlayerPrefs.SetInt("CharactorButtonIndex",3); // 設定第3個角色為預設輸出的角色
		} 
		// 如果CharactorButtonIndex跟Charactor_Index一樣就吧那個按鈕值亮並顯示
		if (Charactor_Index == PlayerPrefs.GetInt("CharactorButtonIndex")) {                                   
			gameObject.GetComponent<Animator> ().SetBool ("Choosed", true);
			gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			// Clip 1 fills all three success voice slots. Start, ChoosedThis and PurchaseThis need
			// at least five clips.
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_START] = Charactor_Voice [0];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS1_HONTONI] = Charactor_Voice [1];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS2_YATTA] = Charactor_Voice [1];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS_HIGHSCORE] = Charactor_Voice [1];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_FAIL1_AHHAAA] = Charactor_Voice [2];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_FAIL2_EEE] = Charactor_Voice [3];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS3_YATTA] = Charactor_Voice [4];

			// The game manager keeps the selected character's sizes and colour, so the selected
			// button pushes its values at startup.
			for (int i = 0; i < 4; i++) {
				CSGameManager.Instance.Charactor_Size [i] = Charactor_Size [i];
			}

			for (int i = 0; i < 3; i++) {
				// ColorRGB is a float array, so this is float division: 128 / 255 ≈ 0.502.
				CSGameManager.Instance.ColorRGB [i] = ColorRGB [i] / 255;
			}
		}
		// This runs after the selection block. A selected but locked button is first tinted white
		// and then black here, so black wins.
		if (Charactor_Unlock == 0) { // 如果這個滿女還沒有被解鎖
			gameObject.GetComponent<Image> ().color = new Color32 (0, 0, 0, 255);
		} else if (Charactor_Unlock == 1) { // 如果這個滿女已經被解鎖了
			CoinIcon.SetActive(false); // 關閉金錢圖標
		}

		// Repeats Update's first branch so unselected buttons look right before the first frame.
		if (Charactor_Index != PlayerPrefs.GetInt("CharactorButtonIndex")) {
			gameObject.GetComponent<Animator> ().SetBool ("Choosed", false);
			if (Charactor_Unlock == 1) { // 如果這個滿女已經被解鎖了
				gameObject.GetComponent<Image> ().color = new Color32 (135, 135, 135, 255);
			}
		}
	}

	/// <summary>
	/// Polls the preference every frame. ChoosedThis only writes the key, so this is how every
	/// other button loses its highlight. Locked buttons keep their black tint because the colour
	/// changes only when Charactor_Unlock is 1.
	/// </summary>
	void Update () {
		if (Charactor_Index != PlayerPrefs.GetInt("CharactorButtonIndex")) {
			gameObject.GetComponent<Animator> ().SetBool ("Choosed", false);
			if (Charactor_Unlock == 1) { // 如果這個滿女已經被解鎖了
				gameObject.GetComponent<Image> ().color = new Color32 (135, 135, 135, 255);
			}
		} else if (Charactor_Index == PlayerPrefs.GetInt("CharactorButtonIndex")) {
			gameObject.GetComponent<Animator> ().SetBool ("Choosed", true);
			if (Charactor_Unlock == 1) { // 如果這個滿女已經被解鎖了
				gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
			}
		}
	}

	/// <summary>
	/// Calls whose CharIndex differs from Charactor_Index are ignored. int.Parse throws on
	/// non-numeric text. Start has already read Charactor_Unlock and the sizes once, so values set
	/// here later reach the player only through Update's tint and ChoosedThis.
	/// </summary>
	public void ReadData(string CharIndex, string CharName , int CharCost, float BreastSize01, float BreastSize02, float BreastSize03, float BreastSize04 , float ColorR , float ColorG , float ColorB, int CharUnlock) {
		
		if (Charactor_Index == int.Parse (CharIndex)) {			
			Charactor_Name.GetComponent<Text>().text = CharName;
			Charactor_Cost = CharCost;
			Charactor_Unlock = CharUnlock;
			Charactor_Size [0] = BreastSize01;
			Charactor_Size [1] = BreastSize02;
			Charactor_Size [2] = BreastSize03;
			Charactor_Size [3] = BreastSize04;
			ColorRGB[0] = ColorR;
			ColorRGB[1] = ColorG;
			ColorRGB[2] = ColorB;

			if (Charactor_Unlock == 0) { // 如果這個滿女還未被解鎖
				Charactor_Panel.GetComponent<Text>().text = Charactor_Cost.ToString ();
			} else if (Charactor_Unlock == 1) { // 如果這個滿女已經被解鎖
				Charactor_Panel.GetComponent<Text>().text = Charactor_Name.GetComponent<Text>().text;
				CoinIcon.SetActive(false); // 關閉金錢圖標
			}
		}
	}

	/// <summary>
	/// Redoes ReadData's panel text from the current fields without changing any data, for use
	/// after the name text has been replaced.
	/// </summary>
	public void NameLocallize() {
		// 設定滿女右下角切換選項的文字
		if (Charactor_Unlock == 0) { // 如果這個滿女還未被解鎖
			Charactor_Panel.GetComponent<Text>().text = Charactor_Cost.ToString ();
		} else if (Charactor_Unlock == 1) { // 如果這個滿女已經被解鎖
			Charactor_Panel.GetComponent<Text>().text = Charactor_Name.GetComponent<Text>().text;
			CoinIcon.SetActive(false); // 關閉金錢圖標
		}
	}

	public void ChoosedThis() { // 當你選取到某個角色時會做下面的事
		// player must be found here because the unlocked branch below uses it.
		FindCurrentGameObject ();
		// The index is stored before the unlock check, so a locked character is also highlighted
		// by Update while the purchase prompt is open. Not buying puts the earlier index back.
		LastButtonIndex = PlayerPrefs.GetInt ("CharactorButtonIndex");
		PlayerPrefs.SetInt ("CharactorButtonIndex",Charactor_Index); // 設定CharactorButtonIndex為這個角色的編號
		if (Charactor_Unlock == 0) { // 如果這個滿女還未被解鎖
			// 檢查你是否有那麼多金錢
			MoneyCount = int.Parse (GameObject.Find ("MoneyCount").GetComponent<Text> ().text);
			if (MoneyCount >= Charactor_Cost) { // 如果你的金錢足夠就跳出確認購買面板
				InfoText = Charactor_Name.GetComponent<Text> ().text;
				GameObject.Find ("PurchasePanelName").GetComponent<Text> ().text = InfoText;
				InfoText = Charactor_Cost.ToString ();
				GameObject.Find ("PurchaseCoin").GetComponent<Text> ().text = InfoText;
				// Panels are shown by moving them to (2, 5) and hidden by moving them to x = 1500.
				GameObject.Find ("PurchasePanel").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (2f, 5f);
				// The panel buttons are shared by all characters. The listeners bind to this
				// component, and PurchaseThis removes all of them so that the next character can
				// attach its own.
				GameObject.Find ("PurchaseYes").GetComponent<Button>().onClick.AddListener(() => { 
					gameObject.GetComponent<ChangeCharactorButton> ().PurchaseThis(true);
					CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);	
				});
				GameObject.Find ("PurchaseNo").GetComponent<Button>().onClick.AddListener(() => { 
					gameObject.GetComponent<ChangeCharactorButton> ().PurchaseThis(false);
					CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
				});

			} else if (MoneyCount < Charactor_Cost) { // 如果你的金錢不足以購買
				GameObject.Find ("GoToCoinMarketPanel").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (2f, 5f);
				GameObject.Find ("GoToCoinMarketYes").GetComponent<Button>().onClick.AddListener(() => { 
					gameObject.GetComponent<ChangeCharactorButton> ().GoToCoinMarket (true);
					CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
				});
				GameObject.Find ("GoToCoinMarketNo").GetComponent<Button>().onClick.AddListener(() => { 
					gameObject.GetComponent<ChangeCharactorButton> ().GoToCoinMarket (false);
					CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
				});
			}



		} else if (Charactor_Unlock == 1) { // 如果這個滿女已經被解鎖
			// 選擇這個角色                    
			CSGameManager.Instance.Current_Charactor = gameObject.name;
			PlayerPrefs.SetString("Current_Charactor", gameObject.name);
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_START] = Charactor_Voice [0];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS1_HONTONI] = Charactor_Voice [1];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS2_YATTA] = Charactor_Voice [1];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS_HIGHSCORE] = Charactor_Voice [1];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_FAIL1_AHHAAA] = Charactor_Voice [2];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_FAIL2_EEE] = Charactor_Voice [3];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS3_YATTA] = Charactor_Voice [4];

			// Hair, cloth and hat come from the linked buttons' indices. Each is stored in
			// PlayerPrefs and written out by the Save below.
			player.GetComponent<PartAvatar>().ChangeHair(Charactor_Hair.GetComponent<ChangeHairButton>().Hair_index);
			PlayerPrefs.SetInt ("HairButtonIndex", Charactor_Hair.GetComponent<ChangeHairButton>().Hair_index);
			player.GetComponent<PartAvatar>().ChangeCloth(Charactor_Clothes.GetComponent<ChangeClothButton>().Cloth_index);
			PlayerPrefs.SetInt ("ClothButtonIndex",Charactor_Clothes.GetComponent<ChangeClothButton>().Cloth_index);

			// A hat button named exactly "Nohat" means no hat is equipped, but its index is still
			// saved.
			if(Charactor_hat.name == "Nohat"){ // 如果這個滿女沒戴帽子
				player.GetComponent<AttachHat>().NoEquipHat(Charactor_hat.GetComponent<ChangeHatButton>().Hat_index);
				PlayerPrefs.SetInt("HatButtonIndex",Charactor_hat.GetComponent<ChangeHatButton>().Hat_index);
			}else{ // 如果這個滿女有戴帽子
				player.GetComponent<AttachHat>().EquipHat(Charactor_hat.GetComponent<ChangeHatButton>().Hat_index);
				PlayerPrefs.SetInt("HatButtonIndex",Charactor_hat.GetComponent<ChangeHatButton>().Hat_index);
			}
			PlayerPrefs.Save();



			player.GetComponent<PartAvatar> ().ChangeFace (Face_Index);
			for (int i = 0; i < 4; i++) {
				player.GetComponent<PartAvatar>().ChangeBreastSize(i,Charactor_Size[i]);
			}
			// Skin colour needs 0–1 components, hence the division by 255.
			player.GetComponent<PartAvatar> ().ChangeSkinColor (new Color (ColorRGB[0] / 255, ColorRGB[1] / 255, ColorRGB[2] / 255));
			for (int i = 0; i < 4; i++) {
				CSGameManager.Instance.Charactor_Size [i] = Charactor_Size [i];
			}

			for (int i = 0; i < 3; i++) {
				CSGameManager.Instance.ColorRGB [i] = ColorRGB [i] / 255;
			}

			gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
		}
	}

	/// <summary>
	/// Called only from the purchase panel listeners. With true it applies the character the same
	/// way ChoosedThis does for an unlocked one. Hair, clothes and hat are unlocked and selected
	/// through their own buttons instead of being written to PlayerPrefs here.
	/// </summary>
	public void PurchaseThis(bool purchase) { // 把按下購買的角色設成已解鎖	

		if (purchase) {
			CSGameManager.Instance.Current_Charactor = gameObject.name;
			PlayerPrefs.SetString("Current_Charactor", gameObject.name);
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_START] = Charactor_Voice [0];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS1_HONTONI] = Charactor_Voice [1];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS2_YATTA] = Charactor_Voice [1];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS_HIGHSCORE] = Charactor_Voice [1];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_FAIL1_AHHAAA] = Charactor_Voice [2];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_FAIL2_EEE] = Charactor_Voice [3];
			CSAudioManager.Instance.m_SoundList [(int)CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS3_YATTA] = Charactor_Voice [4];
			player.GetComponent<PartAvatar>().ChangeFace(Face_Index);
			player.GetComponent<PartAvatar> ().ChangeSkinColor (new Color (ColorRGB[0] / 255, ColorRGB[1] / 255, ColorRGB[2] / 255));

			for (int i = 0; i < 4; i++) {
				player.GetComponent<PartAvatar>().ChangeBreastSize(i,Charactor_Size[i]);
			}

			Charactor_Hair.GetComponent<ChangeHairButton>().UnlockThis();
			Charactor_Clothes.GetComponent<ChangeClothButton>().UnlockThis();
			Charactor_Hair.GetComponent<ChangeHairButton>().ChangeHairIndex();
			Charactor_Clothes.GetComponent<ChangeClothButton>().ChangeClothIndex();

			for (int i = 0; i < 4; i++) {
				CSGameManager.Instance.Charactor_Size [i] = Charactor_Size [i];
			}

			for (int i = 0; i < 3; i++) {
				CSGameManager.Instance.ColorRGB [i] = ColorRGB [i] / 255;
			}

			if(Charactor_hat.name == "Nohat"){ // 如果這個滿女沒戴帽子
				Charactor_hat.GetComponent<ChangeHatButton>().NoEquip();
			}else{ // 如果這個滿女有戴帽子
				Charactor_hat.GetComponent<ChangeHatButton>().UnlockThis();
				Charactor_hat.GetComponent<ChangeHatButton>().ChangeHatIndex();
			}



			Charactor_Panel.GetComponent<Text>().text = Charactor_Name.GetComponent<Text>().text;
			CoinIcon.SetActive(false); // 關閉金錢圖標
			// MoneyCount still holds the amount parsed in ChoosedThis. For example, 350 coins
			// minus a cost of 100 gives 250, which goes to the text and, through SaveData, to
			// "PlayerMoney" as a string.
			MoneyCount = MoneyCount - Charactor_Cost;
			GameObject.Find ("MoneyCount").GetComponent<Text> ().text = MoneyCount.ToString ();
			GameObject.Find("MoneyCount").GetComponent<Animator>().SetTrigger("Scale");
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CoinSound);
			// Set before SaveData, and from the next frame Update tints this button white instead
			// of black.
			Charactor_Unlock = 1;
			SaveData ();

			GameObject.Find ("PurchaseYes").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find ("PurchaseNo").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find ("PurchasePanel").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1500f, 5f);
		} else if (!purchase) {
			// The index was written before the unlock check, so declining puts the earlier
			// selection back and Update highlights it again.
			PlayerPrefs.SetInt ("CharactorButtonIndex", LastButtonIndex);
			GameObject.Find ("PurchaseYes").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find ("PurchaseNo").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find ("PurchasePanel").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1500f, 5f);
		}

	}

	public void GoToCoinMarket(bool Move) {
		// The character was not bought, so the previous selection is restored in both branches.
		PlayerPrefs.SetInt ("CharactorButtonIndex", LastButtonIndex);

		if (Move) {

            // When billing is not supported, the panel is cleared and hidden and a warning shown.
            // The method returns before the player is moved or the store opened.
            if (!GoogleIABDelegate.isBillSupported)
            {
                GameObject.Find("GoToCoinMarketYes").GetComponent<Button>().onClick.RemoveAllListeners();
                GameObject.Find("GoToCoinMarketNo").GetComponent<Button>().onClick.RemoveAllListeners();
                GameObject.Find("GoToCoinMarketPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500f, 5f);

                IAPWarningPanel.instance.Show();
                return;
            }

			FindCurrentGameObject();
			// Moves the player model out of view while the coin store is open.
			player.GetComponent<Transform>().position = new Vector3(100f,0.4f,-1.1f); // 把角色移開	
			GameObject.Find ("CharactorMenu").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1500f, 0f); // 把角色菜單關閉 
			GameObject.Find ("CoinStoreMenu").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, 0f); // 把金幣商店菜單打開
			GameObject.Find ("GoToCoinMarketYes").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find ("GoToCoinMarketNo").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find ("GoToCoinMarketPanel").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1500f, 5f); 
		} else if (!Move) {
			GameObject.Find ("GoToCoinMarketYes").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find ("GoToCoinMarketNo").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find ("GoToCoinMarketPanel").GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1500f, 5f); 
		}
	}

	/// <summary>
	/// The player is looked up by tag on each call, not cached across calls.
	/// </summary>
	private void FindCurrentGameObject() {
		player = null;
		player = GameObject.FindGameObjectWithTag("Player");
	}

	private void SaveData (){ // 儲存資料PlayerMoney(玩家金錢)、CharactorData(目前有解鎖的角色)
		PlayerPrefs.SetString ("PlayerMoney", MoneyCount.ToString ());
		// The string holds one character per character index, and '1' marks that character as
		// unlocked. For example, "1000" with Charactor_Index 2 becomes "1010". An index at or past
		// the string length throws IndexOutOfRangeException.
		CharactorData = PlayerPrefs.GetString ("CharactorData");
		CharactorDataChar = CharactorData.ToCharArray ();
		CharactorDataChar[Charactor_Index] = '1';
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		for (int i = 0; i < CharactorDataChar.Length; i++) {
			builder.Append(CharactorDataChar[i]);
		}
		PlayerPrefs.SetString ("CharactorData", builder.ToString());
		PlayerPrefs.Save ();
	}

	private GameObject player;

	/// <summary>
	/// Set only in ChoosedThis from the MoneyCount text and reduced in PurchaseThis.
	/// </summary>
	private int MoneyCount;
	/// <summary>
	/// The selection that was active before ChoosedThis, restored if the purchase or store prompt
	/// is declined.
	/// </summary>
	private int LastButtonIndex;
	private string InfoText;

	void OnDisable() {
		// Restores unit scale so the button starts at (1, 1, 1) the next time it is enabled.
		gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
	}
}
