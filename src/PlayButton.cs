/*
 * Runs the play button and its heart purchase flow. StartGame spends one saved heart and switches
 * to the game module after 0.2 s. With no hearts it fills a purchase panel whose Yes and No
 * buttons call CheckBuyHeart. Buying costs 5000 coins and sets hearts to 10; too few coins opens a
 * prompt that leads to the coin store through CheckBuyCoin and GoToCoinMarket. Panels are found by
 * name and moved in and out by anchored position.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayButton : MonoBehaviour
{
    public GameObject MenuUI;
    public IAPWarningPanel m_IAPWarningPanel;

    /// <summary>
    /// Coin balance, read in StartGame's no-heart branch and spent in PurchaseThis.
    /// </summary>
    int MoneyCount;
    GameObject player;


    void CheckBuyCoin(bool confirm)
    {
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);

        // Both branches forward confirm, so this equals GoToCoinMarket(confirm) after the click
        // sound.
        if (confirm)
        {            
            GoToCoinMarket(true);                        
            return;
        }
        else
        {
            GoToCoinMarket(false);
            return;
        }
    }


    void CheckBuyHeart(bool confirm)
    {
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);

        if (confirm)
        {
            // Example: 3200 coins closes this panel and opens the coin-market prompt; 7200 goes to
            // PurchaseThis(true).
            if(MoneyCount < 5000)
            {
                PurchaseThis(false);
                GameObject.Find("HeartToCoinMarketPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(2, 5);
                GameObject.Find("HeartToCoinMarketYes").GetComponent<Button>().onClick.AddListener(delegate { CheckBuyCoin(true); });
                GameObject.Find("HeartToCoinMarketNo").GetComponent<Button>().onClick.AddListener(delegate { CheckBuyCoin(false); });
                
            }
            else
            {
                PurchaseThis(true);
                return;
            }
            
        }
        else
        {
            PurchaseThis(false);
            return;
        }
    }

    public void StartGame()
    {
         // Example: Heart 3 becomes 2 and is saved before the game starts; the module switch waits
         // 0.2 s through Invoke.
         if(PlayerPrefs.GetInt("Heart") > 0)
        {
            PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") - 1);
            PlayerPrefs.Save();

            CSGameManager.Instance.UIFingerMove = true ;
            PlayerPrefs.SetInt("Start", 0);
            MenuOut();
            CSAudioManager.EnableMusic(true);        
            GameObject.Find("TopPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 578.6f);
            GoogleMobileAdsDelegate.Instance.hideBanner();
            Invoke("ChangeToGameModule", 0.2f);

        }
         else if(PlayerPrefs.GetInt("Heart") <= 0)
        {
            // PlayerPrefs.GetString returns "" for a missing key, and int.Parse throws on that or
            // on any non-integer text.
            MoneyCount = int.Parse(PlayerPrefs.GetString("PlayerMoney"));
            GameObject.Find("PurchasePanelName").GetComponent<Text>().text = "行動力不足\n回復行動力10";
            GameObject.Find("PurchaseCoin").GetComponent<Text>().text = "5000";            
            GameObject.Find("PurchasePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(2, 5);
            // These listeners are added each time this branch runs and are removed in
            // PurchaseThis.
            GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.AddListener(delegate { CheckBuyHeart(true); });
            GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.AddListener(delegate { CheckBuyHeart(false); });

            return;
        } 
    }

    public void PurchaseThis(bool purchase)
    {
        // Listeners are removed first, so the panel's next opening starts with only the newly
        // added ones.
        GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("PurchasePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 5);
        if (purchase)
        {
            MoneyCount -= 5000;
            // Hearts are set to 10, not added to; e.g. 0 hearts and 7200 coins become 10 hearts
            // and 2200 coins, saved at once.
            PlayerPrefs.SetInt("Heart", 10);
            PlayerPrefs.SetString("PlayerMoney", MoneyCount.ToString());
            PlayerPrefs.Save();

            GameObject.Find("MoneyCount").GetComponent<Text>().text = MoneyCount.ToString();
            GameObject.Find("MoneyCount").GetComponent<Animator>().SetTrigger("Scale");
            CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CoinSound);

            Debug.Log("you just buy heart");
        }
        else
        {
            return;
        }
    }

    public void GoToCoinMarket(bool Move)
    {
        GameObject.Find("HeartToCoinMarketYes").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("HeartToCoinMarketNo").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("HeartToCoinMarketPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 5);
        if (Move)
        { 
        	// Without billing support only the warning panel shows, and the store menus are not
        	// moved.
        	if(!GoogleIABDelegate.isBillSupported)
                {
                   m_IAPWarningPanel.Show();
                   return;
                }

            FindCurrentGameObject();
            // Needs an object tagged "Player"; it is moved to a fixed position while OutfitMenu
            // and CoinStoreMenu swap places.
            player.GetComponent<Transform>().position = new Vector3(100, 0.4f, -1.1f);
            GameObject.Find("OutfitMenu").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500,0);
            GameObject.Find("CoinStoreMenu").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            }
    }

    void FindCurrentGameObject()
    {
        player = null;
        player = GameObject.FindGameObjectWithTag("Player");
    }

    public void ChangeToGameModule()
    {
        CSModuleControlScript.Instance.ChangeModule(CSModuleControlScript.MODULE_INDEX.GAME_MODULE);
    }

    public void MenuOut()
    {
        CSGameManager.Instance.MenuUi.SetActive(false);
    }

    void OnDisable()
    {

        // Restores unit scale whenever the object is disabled, so it reappears at normal size.
        this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
    }


}
