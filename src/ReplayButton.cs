/*
 * Returns from the result screen to the menu. Replay closes the video and reward panels, clears
 * the stars and resets FirstTimePlay to 0, then starts a fade whose callback does the teardown.
 */
using UnityEngine;

public class ReplayButton : MonoBehaviour {

    public void Replay()
    {
        CSAudioManager.EnableMusic(false);

        WatchVideoButton.Instance.ClosePanel();

        GameObject.Find("FinalRewardPanel4.6").GetComponent<Animator>().SetBool("ShowPanel", false);
        GameObject.Find("WatchVideo").GetComponent<Animator>().SetBool("SlideIn", false);
        GameObject.Find("FinalRewardPanel4.6").GetComponent<ShowStar>().CloseStar();        

        PlayerPrefs.SetInt("FirstTimePlay", 0) ;

        GameMenu();
    }

    void GameMenu()
    {
        CSFadeSystemScript.Instance.FadeIn(FadeInFinish, 0.2f);
    }

    void FadeInFinish()
    {
        // The reference is nulled right after Destroy, so CSGameManager keeps no pointer to the
        // removed player.
        Destroy(CSGameManager.Instance.m_PlayerObj);
        CSGameManager.Instance.m_PlayerObj = null;
        CSModuleControlScript.Instance.ChangeModule(CSModuleControlScript.MODULE_INDEX.MENU_MODULE);
        GameObject.Find("TopPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(8, 578.6f);
        GameObject.Find("TotalMoney").GetComponent<UnityEngine.UI.Text>().text = "0";
        CSGameManager.Instance.MenuUi.SetActive(true);
        GoogleMobileAdsDelegate.Instance.showBanner();       
    }
}
