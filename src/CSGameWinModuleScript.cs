/*
 * Sets up the stage-clear screen on entry. It flattens the ground. For stage counts under 4 it
 * also moves the camera and player, swaps the play background for the win background and animates
 * a scene panel in. It then places a reward panel under the UI anchor and starts a fade, whose
 * callback drops the player to ground level. DoLastRun destroys any panels it holds.
 */
using UnityEngine;

/// <summary>
/// 過關 模組
/// </summary>
public class CSGameWinModuleScript : CSModuleBaseScript
{
	//-----------------------------------------------------
	//[宣告]常數
	//-----------------------------------------------------
	public const CSGlobalEnum.MODULE_TYPE m_ModuleType = CSGlobalEnum.MODULE_TYPE.GAME_WIN_MODULE;

    //-----------------------------------------------------
	//[宣告]變數
	//-----------------------------------------------------

	private GameObject m_Panel;
    private GameObject m_Panel2;
    private GameObject Player = null;

	//-----------------------------------------------------
	//[實作]Unity函式
	//-----------------------------------------------------
	private void Awake ()
	{
		// Casts the module-type constant to int so the base-class ID matches this module's enum
		// value.
		m_ModuleID = (int)m_ModuleType; //模組ＩＤ
	}

	//-----------------------------------------------------
	//[實作]基底(Base)的父函式(虛擬)
	//-----------------------------------------------------
	public override void Initial()
	{
	}

	public override void Destroy()
	{
    }

	//-----------------------------------------------------
	//[實作]CSModuleControlScript的父函式
	//-----------------------------------------------------
	public override void DoFirstRun()
	{
        // Scales the ground to zero on X, flattening it along that axis.
        CSGameManager.Instance.m_Ground_60d.transform.localScale = new Vector3( 0.0f, 145.0f, 1.0f );

        // Stage counts of 4 or more skip the camera, background and player staging and only get
        // the reward panel and fade; FadeOutFinish repeats the same check.
        if (CSGameManager.s_StageCount < 4)
        {
            CSGameManager.Instance.m_PlayerCam.transform.position = new Vector3(0.0f, 1.52f, -2.8f);
            CSGameManager.Instance.m_PlayerCam.transform.eulerAngles = new Vector3(12.3f, 348.7f, 358.9f);

            CSGameManager.Instance.m_BackGround_Play.SetActive(false);
            CSGameManager.Instance.m_BackGround_Win.SetActive(true);

            FindPlayer();

            // Looks up a scene object by its exact name and sets its ShowPanel animator flag.
            GameObject.Find("RewardPanel4.6").GetComponent<Animator>().SetBool("ShowPanel", true);
        }

        m_Panel = CSDataCenterScript.Instance.LoadAndInstantiatePrefab("RewardPanel");
        m_Panel.transform.parent = CSGameManager.Instance.m_UIAnchor.transform;
        m_Panel.transform.localPosition = Vector3.zero;
        m_Panel.transform.localScale = Vector3.one;

        // FadeOutFinish runs only after the 0.2 second fade ends, so the player is grounded then
        // rather than immediately.
        CSFadeSystemScript.Instance.FadeOut(FadeOutFinish, 0.2f );

    }

    private void FadeOutFinish()
    {
        if (CSGameManager.s_StageCount < 4)
        {
            Vector3 _BornPoint = CSGameManager.Instance.m_PlayerObj.transform.position;
            // Keeps x and z from the player's current position and sets only the height to 0.
            _BornPoint.y = 0.0f;

            CSGameManager.Instance.m_PlayerObj.transform.position = _BornPoint;
        } 
    }

	public override void DoLastRun()
	{
		if(m_Panel != null)
		{
			GameObject.Destroy(m_Panel);
			m_Panel = null;
		}

        if (m_Panel2 != null)
        {
            GameObject.Destroy(m_Panel2);
            m_Panel2 = null;
        }
    }

    public override void DoRun()
    {

	}


    private void FindPlayer()
    {
        Player = null;
        Player = GameObject.FindGameObjectWithTag("Player");

        Player.transform.position = new Vector3(-0.61f, -0.06f, -1.08f);
        Player.transform.Rotate(0.0f, -20.0f, 0.0f);
    }
}
