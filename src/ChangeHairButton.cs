/*
 * Runs one hair-style button in an outfit menu: it shows the style's name, cost and lock state,
 * and lets the player equip, buy or unlock it. ReadData fills the button's name, cost and unlock
 * state when the given index matches its own. A click goes to ChangeHairIndex, which branches on
 * the unlock state. An unlocked style is equipped on the player's PartAvatar. A locked, affordable
 * style opens a purchase dialog; an unaffordable one opens a coin-market dialog; state 2 opens a
 * character dialog. The dialogs' Yes/No listeners call back into PurchaseThis, GoToCoinMarket or
 * GoToCharactor. The selected index lives in PlayerPrefs "HairButtonIndex", shared by every
 * button, and purchases write the coin balance and a per-style flag string back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ChangeHairButton : MonoBehaviour {
    private string Hair_Name;
    /// <summary>
    /// Coin balance parsed from the MoneyCount label; PurchaseThis subtracts from it and SaveData
    /// persists it.
    /// </summary>
    private int MoneyCount;
    private string HairData;
    private char[] HairDataChar;
    /// <summary>
    /// Index of the equipped style as last read from PlayerPrefs; comparing it with Hair_index
    /// decides the chosen or unchosen look.
    /// </summary>
    private int HairButtonIndex;
    /// <summary>
    /// This button's position in the HairData flag string, and the value ReadData matches and
    /// PartAvatar.ChangeHair receives.
    /// </summary>
    public int Hair_index;
    public GameObject MoneyPanel;
    /// <summary>
    /// Marker shown only on the button whose index equals the stored selection.
    /// </summary>
    public GameObject Equip;
    // 0:鎖着状態 1:解除状態 2:ロックメッセージ表示状態

    public int Hair_Unlock;
    public Sprite UnChoosedSprite;
    public Sprite ChoosedSprite;
    /// <summary>
    /// Shows LockSprite while the style is locked and UnlockSprite after it is bought or unlocked.
    /// </summary>
    public GameObject OutfitPicture;
    public Sprite UnlockSprite;
    public Sprite LockSprite;
    public GameObject NameText;
    public GameObject CostText;
    private int Hair_Cost;
    private string InfoText;
    /// <summary>
    /// Looked up again by FindCurrentGameObject before each use rather than cached once.
    /// </summary>
    private GameObject player;
    private GameObject[] hairs;
    // Use this for initialization
    void Awake() {
        // When no selection has been saved yet, index 3 is written as the default, so every button
        // reads the same starting value.
        if (PlayerPrefs.HasKey("HairButtonIndex")) {
            HairButtonIndex = PlayerPrefs.GetInt("HairButtonIndex");
        } else {
            PlayerPrefs.SetInt("HairButtonIndex", 3);
            HairButtonIndex = PlayerPrefs.GetInt("HairButtonIndex");
        }
    }

    /// <summary>
    /// Lock visuals come first; states 0 and 2 both show LockSprite and hide Equip, while state 1
    /// hides the coin panel.
    /// </summary>
    void Start() {
        if (Hair_Unlock == 0 || Hair_Unlock == 2) {
            OutfitPicture.GetComponent<Image>().sprite = LockSprite;
            Equip.SetActive(false);
        } else if (Hair_Unlock == 1) {
            MoneyPanel.SetActive(false);
        }

        // The selection check runs after the lock check, so a button whose index matches the
        // stored selection ends with ChoosedSprite and Equip shown even if it is locked; locked,
        // unselected buttons keep their current sprite.
        if (HairButtonIndex != Hair_index && Hair_Unlock == 1) {
            this.gameObject.GetComponent<Image>().sprite = UnChoosedSprite;
            Equip.SetActive(false);
        } else if (HairButtonIndex == Hair_index) {
            Equip.SetActive(true);
            this.gameObject.GetComponent<Image>().sprite = ChoosedSprite;
        }
    }

    /// <summary>
    /// Calls whose parsed index differs from Hair_index are ignored, so only the matching button
    /// takes the record; int.Parse throws on non-numeric text.
    /// </summary>
    public void ReadData(string HairIndex, string HairName, int HairCost, int HairUnlock) {
        if (Hair_index == int.Parse(HairIndex)) {
            Hair_Name = HairName;
            Hair_Cost = HairCost;
            Hair_Unlock = HairUnlock;
            NameText.GetComponent<Text>().text = Hair_Name;

            // For example, with a cost of 300, state 0 shows "300", state 1 blanks the text and
            // state 2 shows "LOCK"; any other state leaves the text as it was.
            if (Hair_Unlock == 0) {
                CostText.GetComponent<Text>().text = Hair_Cost.ToString();
            } else if (Hair_Unlock == 1) {
                CostText.GetComponent<Text>().text = string.Empty;
            } else if (Hair_Unlock == 2) {
                CostText.GetComponent<Text>().text = "LOCK";
            }
        }
    }

    public void ChangeHairIndex() {
        FindCurrentGameObject();
        // An unlocked style is equipped at once, and every visible button is then restyled.
        if (Hair_Unlock == 1) {
            player.GetComponent<PartAvatar>().ChangeHair(Hair_index);
            ChangeButtonSprite();
        } else if (Hair_Unlock == 0) {
            // The balance is read back from the label text, not from PlayerPrefs, so the label
            // must hold a plain integer.
            MoneyCount = int.Parse(GameObject.Find("MoneyCount").GetComponent<Text>().text);
            // An equal balance counts as affordable: with 300 coins and a cost of 300 the purchase
            // dialog opens, while with 200 the coin-market dialog opens.
            if (MoneyCount >= Hair_Cost) {
                // The dialog title is copied from the text object named after this button plus
                // "Name".
                InfoText = GameObject.Find(this.gameObject.name + "Name").GetComponent<Text>().text;
                GameObject.Find("PurchasePanelName").GetComponent<Text>().text = InfoText;

                InfoText = Hair_Cost.ToString();
                GameObject.Find("PurchaseCoin").GetComponent<Text>().text = InfoText;
                // Moving the panel to (2, 5) shows it; the Yes/No handlers move it back to x 1500.
                GameObject.Find("PurchasePanel").GetComponent<RectTransform>().
                    anchoredPosition = new Vector2(2.0f, 5.0f);

                // The listeners capture this instance. PurchaseThis clears both buttons' listeners
                // on either answer, so the next button that opens the panel installs only its own.
                GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.AddListener(() => {
                    this.gameObject.GetComponent<ChangeHairButton>().PurchaseThis(true);
                    CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
                    }
                );

                GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.AddListener(() => {
                    this.gameObject.GetComponent<ChangeHairButton>().PurchaseThis(false);
                    CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
                }
                );
            } else if (MoneyCount < Hair_Cost) {
                // The coin-market dialog follows the same pattern: it is shown, wired to
                // GoToCoinMarket, and cleared by that method.
                GameObject.Find("GoToCoinMarketPanel").GetComponent<RectTransform>().
                    anchoredPosition = new Vector2(2.0f, 5.0f);
                GameObject.Find("GoToCoinMarketYes").GetComponent<Button>().onClick.AddListener(() => {
                    this.gameObject.GetComponent<ChangeHairButton>().GoToCoinMarket(true);
                    CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
                }
                );

                GameObject.Find("GoToCoinMarketNo").GetComponent<Button>().onClick.AddListener(() => {
                    this.gameObject.GetComponent<ChangeHairButton>().GoToCoinMarket(false);
                    CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
                }
                );
            }
        } else if (Hair_Unlock == 2) {
            // Style state 2 sends the player to the character screen rather than offering a
            // purchase.
            GameObject.Find("GoToCharactorPanel").GetComponent<RectTransform>().
                 anchoredPosition = new Vector2(2.0f, 5.0f);
            GameObject.Find("GoToCharactorYes").GetComponent<Button>().onClick.AddListener(() => {
                this.gameObject.GetComponent<ChangeHairButton>().GoToCharactor(true);
                }
            );

            GameObject.Find("GoToCharactorNo").GetComponent<Button>().onClick.AddListener(() => {
                this.gameObject.GetComponent<ChangeHairButton>().GoToCharactor(false);
                CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
            }
            );
        }
    }

    /// <summary>
    /// Completes or cancels the dialog opened by ChangeHairIndex; both branches clear the listeners
    /// and hide the panel.
    /// </summary>
    public void PurchaseThis(bool purchase) {
        if (purchase) {
            MoneyPanel.SetActive(false);
            // This relies on MoneyCount having been read in ChangeHairIndex; for example, 500
            // minus 300 leaves 200, which goes to the label and to SaveData.
            MoneyCount -= Hair_Cost;
            GameObject.Find("MoneyCount").GetComponent<Text>().text = MoneyCount.ToString();
            GameObject.Find("MoneyCount").GetComponent<Animator>().SetTrigger("Scale");
            CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CoinSound);
            // Marking the style unlocked before SaveData keeps the in-memory state in line with
            // the saved flag string.
            Hair_Unlock = 1;
            SaveData();
            OutfitPicture.GetComponent<Image>().sprite = UnlockSprite;
            CostText.GetComponent<Text>().text = string.Empty;
            GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("PurchasePanel").GetComponent<RectTransform>().
                anchoredPosition = new Vector2(1500.0f, 5.0f);
        } else if (!purchase) {
            GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("PurchasePanel").GetComponent<RectTransform>().
                anchoredPosition = new Vector2(1500.0f, 5.0f);
        }
    }

    /// <summary>
    /// Unlocks without a charge. SaveData writes the balance on the MoneyCount label back.
    /// </summary>
    public void UnlockThis() {
        MoneyPanel.SetActive(false);
        Hair_Unlock = 1;
        // This refreshes MoneyCount from the label so that SaveData stores the current balance
        // rather than whatever the field last held.
        MoneyCount = int.Parse(GameObject.Find("MoneyCount").GetComponent<Text>().text);
        SaveData();
        OutfitPicture.GetComponent<Image>().sprite = UnlockSprite;
        CostText.GetComponent<Text>().text = string.Empty;
    }

    /// <summary>
    /// On Yes, moves the player to a fixed spot, swaps the outfit menu for the coin store and
    /// clears the dialog; on No, it only clears the dialog.
    /// </summary>
    public void GoToCoinMarket(bool Move) {
        if (Move) {
            FindCurrentGameObject();
            player.GetComponent<Transform>().position = new Vector3(
                100f, 0.4f, -1.1f
                );
            GameObject.Find("OutfitMenu").GetComponent<RectTransform>().
                anchoredPosition = new Vector2(1500f, 0);

            GameObject.Find("CoinStoreMenu").GetComponent<RectTransform>().
               anchoredPosition = new Vector2(0, 0);

            // 購入確認画面を右へ移動
            GameObject.Find("GoToCoinMarketYes").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCoinMarketNo").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCoinMarketPanel").GetComponent<RectTransform>().
               anchoredPosition = new Vector2(1500.0f, 5.0f);
            // Deactivation comes last because GameObject.Find does not return inactive objects, so
            // the earlier OutfitMenu lookups would fail after it.
            GameObject.Find("OutfitMenu").SetActive(false);
        } else if (!Move) {
            GameObject.Find("GoToCoinMarketYes").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCoinMarketNo").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCoinMarketPanel").GetComponent<RectTransform>().
               anchoredPosition = new Vector2(1500.0f, 5.0f);
        }
    }

    /// <summary>
    /// Works like GoToCoinMarket, but opens the character screen and picks the character that
    /// matches this button's object name.
    /// </summary>
    public void GoToCharactor(bool Move) {
        if (Move) {
            FindCurrentGameObject();
            player.GetComponent<Transform>().position = new Vector3(
                100f, 0.4f, -1.1f
                );
            GameObject.Find("OutfitMenu").GetComponent<RectTransform>().
                anchoredPosition = new Vector2(1500f, 0);

            // 確認画面を右へ移動
            GameObject.Find("GoToCharactorYes").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCharactorNo").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCharactorPanel").GetComponent<RectTransform>().
               anchoredPosition = new Vector2(1500.0f, 5.0f);
            // Invokes the CharButton click as if the user had pressed it, then clicks the
            // character button named for this style; names not listed here select no character.
            GameObject.Find("CharButton").GetComponent<Button>().onClick.Invoke();

            if (this.gameObject.name == "CH00H001") {
                GameObject.Find("Akane").GetComponent<Button>().onClick.Invoke();
            } else if (this.gameObject.name == "CH00H006") {
                GameObject.Find("Erisa").GetComponent<Button>().onClick.Invoke();
            } else if (this.gameObject.name == "CH00H003") {
                GameObject.Find("Hinada").GetComponent<Button>().onClick.Invoke();
            } else if (this.gameObject.name == "CH00H007") {
                GameObject.Find("Mizuki").GetComponent<Button>().onClick.Invoke();
            } else if (this.gameObject.name == "CH00H002") {
                GameObject.Find("Satsuki").GetComponent<Button>().onClick.Invoke();
            } else if (this.gameObject.name == "CH00H005") {
                GameObject.Find("Tsubasa").GetComponent<Button>().onClick.Invoke();
            }
            // As in GoToCoinMarket, OutfitMenu is deactivated only after every Find that needs it.
            GameObject.Find("OutfitMenu").SetActive(false);
        } else if (!Move) {
            GameObject.Find("GoToCharactorYes").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCharactorNo").GetComponent<Button>().onClick.RemoveAllListeners();
            GameObject.Find("GoToCharactorPanel").GetComponent<RectTransform>().
               anchoredPosition = new Vector2(1500.0f, 5.0f);
        }
    }

    /// <summary>
    /// Saves this button's index as the selection and restyles every active button tagged "Hair".
    /// </summary>
    public void ChangeButtonSprite() {
        GameObject[] hairs = null;
        PlayerPrefs.SetInt("HairButtonIndex", Hair_index);
        HairButtonIndex = PlayerPrefs.GetInt("HairButtonIndex");
        PlayerPrefs.Save();

        if (hairs == null) {
            // FindGameObjectsWithTag returns only active objects; buttons that are inactive now
            // are restyled by their own OnEnable when shown.
            hairs = GameObject.FindGameObjectsWithTag("Hair");
        }

        foreach (GameObject hair in hairs) {
            // Every object tagged Hair must carry ChangeHairButton; this button's own sprites are
            // applied to the others, and locked, unselected buttons are left untouched.
            if (hair.GetComponent<ChangeHairButton>().Hair_index != HairButtonIndex &&
                hair.GetComponent<ChangeHairButton>().Hair_Unlock == 1) {
                hair.GetComponent<Image>().sprite = UnChoosedSprite;
                hair.GetComponent<ChangeHairButton>().Equip.SetActive(false);
            } else if (HairButtonIndex == hair.GetComponent<ChangeHairButton>().Hair_index) {
                hair.GetComponent<Image>().sprite = ChoosedSprite;
                hair.GetComponent<ChangeHairButton>().Equip.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Re-reads the shared selection, so a button that is re-enabled after another button changed
    /// the selection shows the right state.
    /// </summary>
    private void OnEnable() {
        HairButtonIndex = PlayerPrefs.GetInt("HairButtonIndex");
        if (this.GetComponent<ChangeHairButton>().Hair_index != HairButtonIndex &&
            this.GetComponent<ChangeHairButton>().Hair_Unlock == 1) {
            this.GetComponent<Image>().sprite = UnChoosedSprite;
            this.GetComponent<ChangeHairButton>().Equip.SetActive(false);
        } else if (HairButtonIndex == this.GetComponent<ChangeHairButton>().Hair_index) {
            this.GetComponent<Image>().sprite = ChoosedSprite;
            this.GetComponent<ChangeHairButton>().Equip.SetActive(true);
        }
    }

    /// <summary>
    /// Returns nothing if no object tagged "Player" is active, and later GetComponent calls on
    /// player then fail.
    /// </summary>
    private void FindCurrentGameObject() {
        player = null;
        player = GameObject.FindGameObjectWithTag("Player");
    }

    /// <summary>
    /// Saves the current MoneyCount as the coin balance, so it must run after the purchase
    /// subtraction. UnlockThis reads MoneyCount from the coin label first.
    /// </summary>
    private void SaveData() {
        //お金の状態を保存する
        PlayerPrefs.SetString("PlayerMoney", MoneyCount.ToString());
        //髪型データを取る
        HairData = PlayerPrefs.GetString("HairData");
        //髪型データをStringからchar配列に分ける
        HairDataChar = HairData.ToCharArray();
        //解除された髪型項目を1に設定する
        HairDataChar[Hair_index] = '1';
        //新しいデータを保存する
        StringBuilder SaveData = new StringBuilder();
        // The changed char array is copied back into a string; for example, "1000" with Hair_index
        // 2 becomes "1010". Hair_index must be below the string length, or the earlier indexing
        // throws.
        for (int i = 0; i < HairDataChar.Length; i++) {
            SaveData.Append(HairDataChar[i]);
        }
        //PlayerPrefsに保存する
        PlayerPrefs.SetString("HairData", SaveData.ToString());
        // Writes the balance and the flag string to storage together.
        PlayerPrefs.Save();
    }
}
