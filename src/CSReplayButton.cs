/*
 * The replay click stops music, hides the final reward panel and fades in. After the fade it
 * removes the player and returns to the menu module.
 */
using UnityEngine;

/// <summary>
/// 보상화면에서 다시 시작 버튼 클릭
/// 1 점수판 종료
/// 2 게임화면으로 이동
/// 3 게임 인디케니터 종료
/// </summary>
public class CSReplayButton : MonoBehaviour
{
    void OnClick()
    {
        CSAudioManager.EnableMusic(false);
        GameObject.Find("FinalRewardPanel4.6").GetComponent<Animator>().SetBool("ShowPanel", false);
        BoxCollider bc = GetComponent<BoxCollider>();
        // Turning off the collider blocks a second click while the fade is still running.
        bc.enabled = false;
        GameMenu();
    }

    void GameMenu()
    {
        // FadeInFinish runs as the callback once the fade-in ends.
        CSFadeSystemScript.Instance.FadeIn(FadeInFinish, 0.2f);
    }

    void FadeInFinish()
    {
        Destroy( CSGameManager.Instance.m_PlayerObj);
        CSGameManager.Instance.m_PlayerObj = null;
        CSModuleControlScript.Instance.ChangeModule(CSModuleControlScript.MODULE_INDEX.MENU_MODULE);
        // Both UI rects are moved back to fixed menu positions.
        GameObject.Find("TopPanel").GetComponent<RectTransform>().anchoredPosition = new Vector2(8.0f, 578.6f);
        GameObject.Find("Menu").GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);
    }
}
