/*
 * Module registered under CHANGE_CLOTHES_MODULE; Awake stores its ID, and most lifecycle overrides
 * are empty. ChangeToGameModule hands control to the game module through the module controller and
 * then removes this object.
 */
using UnityEngine;

public class CSChangeClothesModule : CSModuleBaseScript
{
	public const CSGlobalEnum.MODULE_TYPE m_ModuleType = CSGlobalEnum.MODULE_TYPE.CHANGE_CLOTHES_MODULE;
	
	private GameObject m_Panel;
	
	void Awake()
	{
		// The enum value cast to int is the same form that ChangeModule takes.
		m_ModuleID = (int)m_ModuleType;
	}
	
	public override void Initial()
	{
	
	}
	
	public override void Destroy()
	{
	
	}
	
	public override void DoFirstRun()
	{
	}
	
	void FadeOutToMenuFinish()
	{
	}
	
	public void ChangeToGameModule()
	{
		CSModuleControlScript.Instance.ChangeModule((int)CSGlobalEnum.MODULE_TYPE.GAME_MODULE);
		// Destroyed after the change request, so the controller is asked to switch before this
		// object goes away.
		Destroy(gameObject);
	}
	
	void FadeInComplete()
	{
		// Asks the controller for this same module type again.
		CSModuleControlScript.Instance.ChangeModule((int)CSGlobalEnum.MODULE_TYPE.CHANGE_CLOTHES_MODULE);
	}
	
	public override void DoLastRun()
	{
		if(m_Panel != null)
		{
			Destroy(m_Panel);
			m_Panel = null;
		}
	}
	
	public override void DoRun()
	{

	}
}
