/*
 * Handles the start menu button. A click starts music and a timed reveal of the menu and banner.
 * For START_GAME it also disables its own collider, records StartButton as 1 and fades the start
 * menu out.
 */
using UnityEngine;
using System.Collections;

public class StartMenuButton : MonoBehaviour
{
    public enum BUTTON_TYPE
    {
        NONE,
        START_GAME
    }

    public BUTTON_TYPE ButtonType;
    

    void OnClick()
    {
        CSAudioManager.PlayMusic(2, true,true);
        // The coroutine runs for every ButtonType, NONE included, and finishes 1.6 s later, long
        // after GameMenu has returned.
        StartCoroutine("wait");
        GameMenu();
    }

    void GameMenu()
    {
        switch (ButtonType)
        {
            default:
                break;
            case BUTTON_TYPE.START_GAME:
                StartGame();
                break;
        }
    }

    void StartGame()
    {
        BoxCollider bc = GetComponent<BoxCollider>();
        bc.enabled = false;

		PlayerPrefs.SetInt("StartButton", 1);
        
        CSStartMenu.Instance.FadeOut();
        CSGameManager.Instance.m_CopyRightLabel.SetActive(false);
    }

    IEnumerator wait()
    {
        GameObject.Find("LocaliztionCanvas").SetActive(false);
        yield return new WaitForSeconds(1.6f);
        GameObject.Find("Menu").GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
        GameObject.Find("TopUICanvas").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 6);

        GoogleMobileAdsDelegate.Instance.showBanner();
    }
}
