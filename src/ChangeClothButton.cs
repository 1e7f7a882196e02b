/*
 * Drives one outfit button in a clothing menu, with each button holding a slot index, a name, a
 * cost and an unlock state of 0, 1 or 2. ReadData fills those values, and Start and OnEnable use
 * them together with the selected slot saved in PlayerPrefs to set the button's sprites and Equip
 * marker. A click either equips the outfit on the object tagged "Player", or opens a shared
 * purchase, coin-market or character panel whose Yes/No buttons get listeners that call back into
 * this instance. Buying or unlocking writes the coin count and a per-slot '1' into PlayerPrefs
 * through SaveData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class ChangeClothButton : MonoBehaviour {

    string Cloth_Name;
    int MoneyCount;

    string ClothesData;
    char[] ClothesDataChar;
    /// <summary>
    /// Cached copy of the "ClothButtonIndex" preference, which is the slot that is currently
    /// equipped; the same key is shared by every button.
    /// </summary>
    int ClothesButtonIndex;

    /// <summary>
    /// Slot number of this outfit; it must match the index given to ReadData and the character
    /// position in the "ClothesData" string.
    /// </summary>
    public int Cloth_index;

    public GameObject MoneyPanel;
    public GameObject Equip;

    /// <summary>
    /// Unlock state: 0 means buyable with its cost shown, 1 means owned, and 2 means "Lock", which
    /// routes the click to the character panel instead of a purchase.
    /// </summary>
    [HideInInspector]
    public int Cloth_Unlock;

    public Sprite UnChoosedSprite;
    public Sprite ChoosedSprite;

    public GameObject OutfitPicture;
    public Sprite UnlockSprite;
    public Sprite LockSprite;

    public GameObject NameText;
    public GameObject CostText;

    int Cloth_Cost;

    string InfoText;
    GameObject player;

    void Awake()
    {
        // Stores 35 as the default selection when the key is missing, so later reads of the key
        // find a value.
        if (PlayerPrefs.HasKey("ClothButtonIndex"))
        {
            ClothesButtonIndex = PlayerPrefs.GetInt("ClothButtonIndex");
        }
        else
        {
            PlayerPrefs.SetInt("ClothButtonIndex", 35);
            ClothesButtonIndex = PlayerPrefs.GetInt("ClothButtonIndex");
        }
    }

    void Start () {
        // Both state 0 and state 2 show the lock picture and hide Equip; only owned outfits hide
        // the price panel.
        if (Cloth_Unlock == 0 || Cloth_Unlock == 2)
        {
            OutfitPicture.GetComponent<Image>().sprite = LockSprite;
            Equip.SetActive(false);
        }
        else if (Cloth_Unlock == 1)
        {
            MoneyPanel.SetActive(false);
        }
        // This check runs after the lock check, so a button whose index equals the saved selection
        // gets ChoosedSprite and Equip shown whatever its unlock state is.
        if(ClothesButtonIndex != Cloth_index && Cloth_Unlock == 1)
        {
            GetComponent<Image>().sprite = UnChoosedSprite;
            Equip.SetActive(false);
        }
        else if (ClothesButtonIndex == Cloth_index)
        {
            Equip.SetActive(true);
            GetComponent<Image>().sprite = ChoosedSprite;
        }
    }

    /// <summary>
    /// Applies a record only when ClothIndex parses to this button's own slot, so one record can be
    /// offered to many buttons. int.Parse throws on text that is not a number. Start reads
    /// Cloth_Unlock, so the data only shapes the first look if this runs before Start.
    /// </summary>
    public void ReadData(string ClothIndex, string ClothName, int ClothCost, int ClothUnlock)
    {
        if (Cloth_index == int.Parse(ClothIndex))
        {
            Cloth_Name = ClothName;
            Cloth_Cost = ClothCost;
            Cloth_Unlock = ClothUnlock;

            NameText.GetComponent<Text>().text = Cloth_Name;

            // An unlock value outside 0 to 2 leaves CostText unchanged.
            if (Cloth_Unlock == 0)
            {
                CostText.GetComponent<Text>().text = Cloth_Cost.ToString();
            }
            else if (Cloth_Unlock == 1)
            {
                CostText.GetComponent<Text>().text = string.Empty;
            }
            else if (Cloth_Unlock == 2)
            {
                CostText.GetComponent<Text>().text = "Lock";
            }
        }
    }

    /// <summary>
    /// Reacts to a click by checking the unlock state: an owned outfit is equipped and highlighted
    /// at once, while the other states open a confirmation panel.
    /// </summary>
    public void ChangeClothIndex()
    {
        // Looks up the player again on every click; if nothing is tagged "Player", the equip call
        // below throws.
        FindCurrentGameObject();
        if (Cloth_Unlock == 1)
        {
            player.GetComponent<PartAvatar>().ChangeCloth(Cloth_index);
            ChangeButtonSprite();
        }
        else if (Cloth_Unlock == 0)
        {
            // The balance is parsed from the on-screen label, not from PlayerPrefs, and it is kept
            // in MoneyCount for PurchaseThis. For example, a balance of 250 with a cost of 300
            // takes the coin-market branch.
            MoneyCount = int.Parse(GameObject.Find("MoneyCount").GetComponent<Text>().text);
            if (MoneyCount >= Cloth_Cost)
            {
                // The outfit name is copied from a separate object named after this button plus
                // "Name".
                InfoText = GameObject.Find(gameObject.name + "Name").GetComponent<Text>().text;
                GameObject.Find("PurchasePanelName").GetComponent<Text>().text = InfoText;
                InfoText = Cloth_Cost.ToString();
                GameObject.Find("PurchaseCoin").GetComponent<Text>().text = InfoText;
                // Moves the panel to (2, 5); the Yes/No handlers move it back out to x = 1500.
                GameObject.Find("PurchasePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(2f, 5f);
                // Both handlers capture this button, so the shared panel acts on whichever outfit
                // opened it until PurchaseThis removes the listeners.
                GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.AddListener(() => { gameObject.GetComponent<ChangeClothButton>().PurchaseThis(true); CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON); });
                GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.AddListener(() => { gameObject.GetComponent<ChangeClothButton>().PurchaseThis(false); CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON); });
            }
            else if (MoneyCount < Cloth_Cost)
            {
                GameObject.Find("GoToCoinMarketPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(2f, 5f);
                GameObject.Find("GoToCoinMarketYes").GetComponent<Button>().onClick.AddListener(() => { gameObject.GetComponent<ChangeClothButton>().GoToCoinMarket(true); CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON); });
                GameObject.Find("GoToCoinMarketNo").GetComponent<Button>().onClick.AddListener(() => { gameObject.GetComponent<ChangeClothButton>().GoToCoinMarket(false); CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON); });
            }
        }
        else if (Cloth_Unlock == 2)
        {
            GameObject.Find("GoToCharactorPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(2f, 5f);
            GameObject.Find("GoToCharactorYes").GetComponent<Button>().onClick.AddListener(() => { gameObject.GetComponent<ChangeClothButton>().GoToCharactor(true); });
            GameObject.Find("GoToCharactorNo").GetComponent<Button>().onClick.AddListener(() => { gameObject.GetComponent<ChangeClothButton>().GoToCharactor(false); CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON); });
        }
    }

    /// <summary>
    /// On Yes, charges the cost, marks the outfit owned and saves; on either answer, clears the
    /// shared buttons' listeners and moves the panel away.
    /// </summary>
    public void PurchaseThis(bool purchase)
    {
        if(purchase == true)
        {
            MoneyPanel.SetActive(false);
            // The deduction uses the balance read when the panel opened, so 500 coins minus a cost
            // of 300 writes "200" to the label and to PlayerPrefs.
            MoneyCount = MoneyCount - Cloth_Cost;
            GameObject.Find("MoneyCount").GetComponent<Text>().text = MoneyCount.ToString();
            GameObject.Find("MoneyCount").GetComponent<Animator>().SetTrigger("Scale");
            CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CoinSound);
            // The state must be 1 before SaveData is called, and later clicks will then equip
            // instead of buying.
            Cloth_Unlock = 1;
            SaveData();
            CostText.GetComponent<Text>().text = string.Empty;
            OutfitPicture.GetComponent<Image>().sprite = UnlockSprite;
            GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("PurchasePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500f, 5f);
        }
        else if(purchase == false)
        {
            GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("PurchasePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500f, 5f);
        }
    }

    /// <summary>
    /// Unlocks the outfit without charging coins. The balance on the MoneyCount label is saved as
    /// it is.
    /// </summary>
    public void UnlockThis()
    {
        MoneyPanel.SetActive(false);
        Cloth_Unlock = 1;
        // Reads the label so that SaveData stores the balance that is on screen at this moment.
        MoneyCount = int.Parse(GameObject.Find("MoneyCount").GetComponent<Text>().text);
        SaveData();
        OutfitPicture.GetComponent<Image>().sprite = UnlockSprite;
        CostText.GetComponent<Text>().text = string.Empty;
    }

    /// <summary>
    /// Yes moves the player, swaps the outfit menu for the coin store and closes the prompt; No
    /// only closes the prompt.
    /// </summary>
    public void GoToCoinMarket(bool Move)
    {
        if(Move == true)
        {
            FindCurrentGameObject();
            player.GetComponent<Transform>().position = new Vector3(100f, 0.4f, -1.1f);
            GameObject.Find("OutfitMenu").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500f,0f);
            GameObject.Find("CoinStoreMenu").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            GameObject.Find("GoToCoinMarketYes").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCoinMarketNo").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCoinMarketPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500f, 5f);
            // GameObject.Find does not return inactive objects, so the menu is switched off only
            // after every Find above has run.
            GameObject.Find("OutfitMenu").SetActive(false);
        }
        else if(Move == false)
        {
            GameObject.Find("GoToCoinMarketYes").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCoinMarketNo").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCoinMarketPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500f, 5f);
        }
    }

    /// <summary>
    /// Yes closes the outfit menu and opens the character screen by invoking the click of
    /// CharButton, then, for six specific button names, the click of a matching character button.
    /// </summary>
    public void GoToCharactor(bool Move)
    {
        if (Move == true)
        {
            FindCurrentGameObject();
            player.GetComponent<Transform>().position = new Vector3(100f, 0.4f, -1.1f);
            GameObject.Find("OutfitMenu").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500f, 0f);
            GameObject.Find("GoToCharactorYes").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCharactorNo").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCharactorPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500f, 5f);

            // Clicks are run in code through onClick.Invoke, so their listeners fire as if the
            // user had pressed them.
            GameObject.Find("CharButton").GetComponent<Button>().onClick.Invoke();
            // A button name outside these six only opens the character screen.
            if (gameObject.name == "CH00BI26")
            {
                GameObject.Find("Akane").GetComponent<Button>().onClick.Invoke();
            }
            else if (gameObject.name == "CH00BI06")
            {
                GameObject.Find("Erisa").GetComponent<Button>().onClick.Invoke();
            }
            else if (gameObject.name == "CH00BI25")
            {
                GameObject.Find("Hinada").GetComponent<Button>().onClick.Invoke();
            }
            else if (gameObject.name == "CH00BI07")
            {
                GameObject.Find("Mizuki").GetComponent<Button>().onClick.Invoke();
            }
            else if (gameObject.name == "CH00BI27")
            {
                GameObject.Find("Satsuki").GetComponent<Button>().onClick.Invoke();
            }
            else if (gameObject.name == "CH00BI05")
            {
                GameObject.Find("Tsubasa").GetComponent<Button>().onClick.Invoke();
            }

            // As in GoToCoinMarket, this must run last, because Find cannot reach OutfitMenu once
            // it is inactive.
            GameObject.Find("OutfitMenu").SetActive(false);
        }
        else if (Move == false)
        {
            GameObject.Find("GoToCharactorYes").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCharactorNo").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCharactorPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500f, 5f);
        }
    }

    /// <summary>
    /// Saves this slot as the selection, then repaints every object tagged "Cloth" with the sprites
    /// held by this instance. Each tagged object must carry a ChangeClothButton, or GetComponent
    /// returns null and the loop throws.
    /// </summary>
    public void ChangeButtonSprite()
    {
        GameObject[] clothes = null;
        PlayerPrefs.SetInt("ClothButtonIndex", Cloth_index);
        ClothesButtonIndex = PlayerPrefs.GetInt("ClothButtonIndex");
        // Save flushes the new selection to disk straight away instead of waiting for a normal
        // quit.
        PlayerPrefs.Save();
        if (clothes == null)
        {
            // The null check always passes, since clothes is set to null just above.
            clothes = GameObject.FindGameObjectsWithTag("Cloth");
        }
        foreach (GameObject cloth in clothes)
        {
            // Only owned outfits that are not selected are reset; locked buttons keep their sprite
            // and Equip state.
            if (cloth.GetComponent<ChangeClothButton>().Cloth_index != ClothesButtonIndex && cloth.GetComponent<ChangeClothButton>().Cloth_Unlock == 1)
            {
                cloth.GetComponent<Image>().sprite = UnChoosedSprite;
                cloth.GetComponent<ChangeClothButton>().Equip.SetActive(false);
            }
            if (ClothesButtonIndex == cloth.GetComponent<ChangeClothButton>().Cloth_index)
            {
                cloth.GetComponent<Image>().sprite = ChoosedSprite;
                cloth.GetComponent<ChangeClothButton>().Equip.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Runs every time the button is enabled, so reopening the menu picks up a selection that was
    /// changed while it was hidden. The checks match the second half of Start.
    /// </summary>
    void OnEnable()
    {
        ClothesButtonIndex = PlayerPrefs.GetInt("ClothButtonIndex");
        if (GetComponent<ChangeClothButton>().Cloth_index != ClothesButtonIndex && GetComponent<ChangeClothButton>().Cloth_Unlock == 1)
        {
            GetComponent<Image>().sprite = UnChoosedSprite;
            GetComponent<ChangeClothButton>().Equip.SetActive(false);
        }
        else if (ClothesButtonIndex == GetComponent<ChangeClothButton>().Cloth_index)
        {
            GetComponent<Image>().sprite = ChoosedSprite;
            GetComponent<ChangeClothButton>().Equip.SetActive(true);
        }
    }
    
    void FindCurrentGameObject()
    {
        player = null;
        player = GameObject.FindGameObjectWithTag("Player");

    }

    /// <summary>
    /// Marks this outfit as owned at its index in the "ClothesData" string and stores the current
    /// coin count. The string must already exist and be longer than Cloth_index, or the indexer
    /// throws. MoneyCount is read from the UI in ChangeClothIndex and UnlockThis, so calling
    /// this without either step saves a stale count.
    /// </summary>
    void SaveData()
    {
        // The balance is stored as a string under "PlayerMoney", not as an int.
        PlayerPrefs.SetString("PlayerMoney", MoneyCount.ToString());

        ClothesData = PlayerPrefs.GetString("ClothesData");
        ClothesDataChar = ClothesData.ToCharArray();

        // Sets only this slot's flag; for example, "0100" with Cloth_index 2 becomes "0110".
        ClothesDataChar[Cloth_index] = '1';

        StringBuilder sb = new StringBuilder();

        // Rebuilds the string one character at a time, so the saved string keeps its original
        // length.
        for (int i = 0; i < ClothesDataChar.Length; i++)
        {
            sb.Append(ClothesDataChar[i]);
        }

        PlayerPrefs.SetString("ClothesData", sb.ToString());
        PlayerPrefs.Save();
    }
}
