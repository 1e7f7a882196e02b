/*
 * The reward button closes the reward panel and turns off its own collider. Before the third stage
 * it fades and reloads the game module. At the third stage it shows the final reward instead.
 */
using UnityEngine;

public class CSRewardButton : MonoBehaviour
{
    void OnClick()
    {
        // Counts below 3 take the first branch and exactly 3 takes the second. Counts above 3 do
        // nothing, and the collider stays on.
        if (CSGameManager.s_StageCount < 3)
        {
            BoxCollider bc = GetComponent<BoxCollider>();
            GameObject.Find("RewardPanel4.6").GetComponent<Animator>().SetBool("ShowPanel", false);
            bc.enabled = false;
            // 게인 메뉴한테 getFinished 를 날려서 메뉴로 보내준다.
            GameMenu();
        }
        else if (CSGameManager.s_StageCount == 3)
        {
            BoxCollider bc = GetComponent<BoxCollider>();
            GameObject.Find("RewardPanel4.6").GetComponent<Animator>().SetBool("ShowPanel", false);
            bc.enabled = false;

            // With a null callback, FinalMenu runs right away rather than after the fade-out.
            CSFadeSystemScript.Instance.FadeOut(null, 0.3f);

            FinalMenu();
        }
    }

    void FinalMenu()
    {
        CSRewardPanel.Instance.ShowFinalReward();

        // The camera is put back at a fixed position and rotation for the final reward view.
        CSGameManager.Instance.m_PlayerCam.transform.position = new Vector3(0.0f, 1.3f, -4.0f);
        CSGameManager.Instance.m_PlayerCam.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        CSGameManager.Instance.m_BackGround_Play.SetActive(true);
        CSGameManager.Instance.m_BackGround_Win.SetActive(false);
        //카메라 리턴값 조절값 변경
        CSPlayerControllerScript.Instance.OnWaitResult();
    }

    void GameMenu()
    {
        CSFadeSystemScript.Instance.FadeIn(FadeInFinish, 0.2f);
    }

    void FadeInFinish()
    {
        Destroy(CSGameManager.Instance.m_PlayerObj);
        CSGameManager.Instance.m_PlayerObj = null;
        // This reloads GAME_MODULE for the next stage, where the replay button switches to
        // MENU_MODULE.
        CSModuleControlScript.Instance.ChangeModule(CSModuleControlScript.MODULE_INDEX.GAME_MODULE);
    }
}
