using UnityEngine;

/// <summary>
/// 主選單 模組
/// </summary>
public class CSMainMenuModuleScript : CSModuleBaseScript
{
	//-----------------------------------------------------
	//[宣告]常數
	//-----------------------------------------------------
	public const CSGlobalEnum.MODULE_TYPE m_ModuleType = CSGlobalEnum.MODULE_TYPE.MAIN_MENU_MODULE;

	//-----------------------------------------------------
	//[宣告]變數
	//-----------------------------------------------------
	private GameObject m_Panel;

	//-----------------------------------------------------
	//[實作]Unity函式
	//-----------------------------------------------------
	private void Awake ()
	{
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
        // A null callback means nothing runs when this fade ends.
        CSFadeSystemScript.Instance.FadeOut(null, 0.25f);

        //音效
        if(PlayerPrefs.GetInt("FirstTimePlay") == 1)
        {
            CSAudioManager.PlayMusic(1, true, true);

            CSGameManager.Instance.m_CopyRightLabel.transform.localPosition = new Vector3( 0.0f, -400.0f, 0.0f );
            m_Panel = CSDataCenterScript.Instance.LoadAndInstantiatePrefab("StartMenu");
            m_Panel.transform.parent = CSGameManager.Instance.m_UIAnchor.transform;
            m_Panel.transform.localPosition = Vector3.zero;
            m_Panel.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

            // Hands the game manager's Localize value to the panel so it can localize itself.
            m_Panel.GetComponent<CSStartMenu>().Localize(CSGameManager.Instance.Localize);
        }

        CSGameManager.Instance.CreateKirara();
    }

	/// <summary>
	/// 淡出至Menu完成
	/// </summary>
	void FadeOutToMenuFinish()
	{
	}

	//-----------------------------------------------------
	//[實作]CSModuleControlScript的父函式
	//-----------------------------------------------------
	public override void DoLastRun()
	{
		// m_Panel stays null when FirstTimePlay is not 1, so this check skips the destroy then.
		if(m_Panel != null)
		{
			GameObject.Destroy(m_Panel);
			m_Panel = null;
		}
    }

    public override void DoRun()
    {

	}
}
