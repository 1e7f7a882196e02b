/*
 * Shows the logo panel and then hands off to the menu module. On entry it subscribes to the data
 * center's loading-complete event and loads LogoPanel asynchronously. The callback parents the
 * panel under the UI anchor and starts a 0.5 second fade. Once that fade ends, DoRun counts 1.5
 * seconds of frame time and starts a 1 second fade. That fade's callback initialises billing,
 * loads the model and switches to the menu module.
 */
using UnityEngine;

/// <summary>
/// Logo 模組
/// </summary>
public class CSLogoModuleScript : CSModuleBaseScript
{
	//-----------------------------------------------------
	//[宣告]常數
	//-----------------------------------------------------
	public const CSGlobalEnum.MODULE_TYPE m_ModuleType = CSGlobalEnum.MODULE_TYPE.LOGO_MODULE;
	
	//-----------------------------------------------------
	//[宣告]變數
	//-----------------------------------------------------
	private GameObject m_Panel;

	protected bool m_IsShowLogo;
	protected float m_Timer;

	//-----------------------------------------------------
	//[實作]Unity函式
	//-----------------------------------------------------
	private void Awake ()
	{
        // Resets the ChangeCloth preference to 0 whenever this module's object wakes.
        PlayerPrefs.SetInt("ChangeCloth", 0);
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
        // The handler is added before the load starts so completion is not missed;
        // LoadPanelComplete removes it again, so later loads do not re-run this setup.
        CSDataCenterScript.Instance.m_LoadingCompleteCB += LoadPanelComplete;
        CSDataCenterScript.Instance.LoadPrefabAndInstanceByAsync("LogoPanel", null);
    }

    /// <summary>
    /// 讀取UI
    /// </summary>
    void LoadPanel()
    {
        CSDataCenterScript.Instance.m_LoadingCompleteCB += LoadPanelComplete;
        CSDataCenterScript.Instance.LoadPrefabAndInstanceByAsync("LogoPanel", null);
    }

    void LoadPanelComplete(GameObject Panel)
    {
        CSDataCenterScript.Instance.m_LoadingCompleteCB -= LoadPanelComplete;

        m_Panel = Panel;
        m_Panel.transform.parent = CSGameManager.Instance.m_UIAnchor.transform;
        m_Panel.transform.localPosition = Vector3.zero;
        m_Panel.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

        //-----------------------------------------------------
        // 淡出
        CSFadeSystemScript.Instance.FadeOut(FadeOutToMenuFinish, 0.5f );
    }

    /// <summary>
    /// 淡出完成
    /// </summary>
    void FadeOutToMenuFinish()
    {
        // Arms the timer in DoRun, which does nothing until this is set.
        m_IsShowLogo = true;
    }

    /// <summary>
    /// 淡入完成
    /// </summary>
    void FadeInComplete()
    {
        string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        GoogleIAB.init(base64EncodedPublicKey);

        CSGameManager.Instance.LoadModel();

        CSModuleControlScript.Instance.ChangeModule( CSModuleControlScript.MODULE_INDEX.MENU_MODULE );
    }

	//-----------------------------------------------------
	//[實作]CSModuleControlScript的父函式
	//-----------------------------------------------------
	public override void DoLastRun()
	{
		if(m_Panel != null)
		{
			GameObject.Destroy(m_Panel);
			m_Panel = null;
		}
    }

    public override void DoRun()
    {
        if (m_IsShowLogo)
        {
            m_Timer += Time.deltaTime;

            // At 60 frames per second deltaTime is about 0.0167, so roughly 90 frames pass before
            // this threshold.
            if (m_Timer >= 1.5f)
            {
                CSFadeSystemScript.Instance.FadeIn(FadeInComplete, 1.0f );
                // Cleared right after starting the fade so FadeIn is requested only once.
                m_IsShowLogo = false;
            }
        }

        
    }
}
