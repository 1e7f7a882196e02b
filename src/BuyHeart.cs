/*
 * Sells a heart refill to 10 for 5000 coins, reading the balance from the on-screen "MoneyCount"
 * text. AskBuy fills in and shows a shared confirm panel and wires its buttons. CheckBuyHeart then
 * either completes the sale through PurchaseThis or, when coins are short, swaps to a second panel
 * that leads through GoToCoinMarket to the coin store. Panels are shown by moving them to (2,5)
 * and hidden by moving them to x 1500, and each closing step clears the listeners its buttons were
 * given.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyHeart : MonoBehaviour {

    public IAPWarningPanel m_IAPWarningPanel;

    int MoneyCount;
    GameObject player;

    private void CheckBuyCoin(bool confirm)
    {
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
        if (confirm == true)
        {
            GoToCoinMarket(true);
        }

        else
        {
            GoToCoinMarket(false);
        }
    }

    private void CheckBuyHeart(bool confirm)
    {
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
        if (confirm == true)
        {
            // 돈 5000원 이하일때
            if (MoneyCount < 5000)
            {
                // The heart panel is closed first, then the coin-market panel opens with its own
                // Yes and No handlers.
                PurchaseThis(false);
                GameObject.Find("HeartToCoinMarketPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(2, 5);
                GameObject.Find("HeartToCoinMarketYes").GetComponent<Button>().onClick.AddListener(() => { CheckBuyCoin(true); });
                GameObject.Find("HeartToCoinMarketNo").GetComponent<Button>().onClick.AddListener(() => { CheckBuyCoin(false); });
            }

            else
            {
                PurchaseThis(true);
            }
        }

        else
        {
            PurchaseThis(false);
        }
    }

    public void AskBuy()
    {
        // int.Parse throws if the displayed text is not a plain whole number. Nothing opens when
        // hearts are already 10 or more.
        MoneyCount = int.Parse(GameObject.Find("MoneyCount").GetComponent<Text>().text);
        if (PlayerPrefs.GetInt("Heart") < 10)
        {
            GameObject.Find("PurchasePanelName").GetComponent<Text>().text = GameObject.Find("RecoverHeartText").GetComponent<Text>().text;
            GameObject.Find("PurchaseCoin").GetComponent<Text>().text = "5000";
            GameObject.Find("PurchasePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(2, 5);
            // Listeners are added on every AskBuy, so PurchaseThis must remove them; otherwise a
            // second opening would fire each handler twice per click.
            GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.AddListener(() => { CheckBuyHeart(true); });
            GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.AddListener(() => { CheckBuyHeart(false); });
        }
    }

    public void PurchaseThis(bool purchase)
    {
        GameObject.Find("PurchaseYes").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("PurchaseNo").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("PurchasePanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 5);
        if (purchase)
        {
            // For example 7200 coins becomes 2200, which is shown, saved as a string under
            // "PlayerMoney", and hearts are set straight to 10.
            MoneyCount -= 5000;
            GameObject.Find("MoneyCount").GetComponent<Text>().text = MoneyCount.ToString();
            GameObject.Find("MoneyCount").GetComponent<Animator>().SetTrigger("Scale");
            GameObject.Find("Life").GetComponent<Animator>().SetTrigger("Scale");
            PlayerPrefs.SetString("PlayerMoney", MoneyCount.ToString());
            CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CoinSound);
            PlayerPrefs.SetInt("Heart", 10);
            PlayerPrefs.Save();
        }
    }

    public void GoToCoinMarket(bool Move)
    {
        GameObject.Find("HeartToCoinMarketYes").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("HeartToCoinMarketNo").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("HeartToCoinMarketPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 5);
        if (Move == true)
        {
            // Without billing support only the warning panel appears and the store stays hidden.
            if (!GoogleIABDelegate.isBillSupported)
            {
                m_IAPWarningPanel.Show();
            }
            else
            {
                FindCurrentGameObject();
                // The tagged Player is moved to a fixed spot, and the outfit and character menus
                // are pushed to x 1500 only if they are found, before the coin store is placed at
                // the origin.
                player.GetComponent<Transform>().position = new Vector3(100, 0.4f, -1.1f);
                if (GameObject.Find("OutfitMenu") != null)
                {
                    GameObject.Find("OutfitMenu").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 0);
                }

                if (GameObject.Find("CharactorMenu") != null)
                {
                    GameObject.Find("CharactorMenu").GetComponent<RectTransform>().anchoredPosition = new Vector2(1500, 0);
                }
                GameObject.Find("CoinStoreMenu").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            }
        }
        
    }

    private void FindCurrentGameObject()
    {
        player = null;
        player = GameObject.FindGameObjectWithTag("Player");
    }
}
