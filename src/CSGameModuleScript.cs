/*
 * Module registered under GAME_MODULE. Its first run starts the play music, shows the record
 * panel, advances the stage count, switches to the play background, places the player camera, puts
 * a UIFingerMove panel under the UI anchor and spawns the player. The start voice and crowd cheer
 * play at once if the fade panel is clear, or after the fade-out finishes. The last run destroys
 * the panel.
 */
using UnityEngine;
using LibTapjoyAid;

public class CSGameModuleScript : CSModuleBaseScript
{
	public const CSGlobalEnum.MODULE_TYPE m_ModuleType = CSGlobalEnum.MODULE_TYPE.GAME_MODULE;
	
	private GameObject m_Panel;
	
	void Awake()
	{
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
		CSAudioManager.PlayMusic((int)CSAudioManager.AUDIO_INDEX.MUSIC_PLAY,true,true);
		CSRecordPanelScript.Instance.ShowPanel();
		
		// The stage counter advances each time this module first runs.
		CSGameManager.AddStageCount();
		
		CSGameManager.Instance.m_BackGround_Play.SetActive(true);
		CSGameManager.Instance.m_BackGround_Win.SetActive(false);
		
		CSGameManager.Instance.m_PlayerCam.transform.position = new Vector3(0f,1.3f,-4f);
		CSGameManager.Instance.m_PlayerCam.transform.eulerAngles = new Vector3(0f,0f,0f);
		
		m_Panel = CSDataCenterScript.Instance.LoadAndInstantiatePrefab("UIFingerMove");
		
		m_Panel.transform.parent = CSGameManager.Instance.m_UIAnchor.transform;
		m_Panel.transform.localPosition = Vector3.zero;
		m_Panel.transform.localScale = new Vector3(1f,1f,1f);
		
		CSGameManager.Instance.CreateKirara();
		
		// A nonzero alpha means the screen is still covered, so the start sounds wait for the
		// FadeOut callback.
		if(CSFadeSystemScript.Instance.m_MyPanel.alpha != 0)
		{
			CSFadeSystemScript.Instance.FadeOut(FadeOutFinish ,0.2f);	
		}
		else
		{
			// Stops any leftover win or fail voices so they do not overlap the start voice;
			// FadeOutFinish runs these same steps.
			CSAudioManager.CloseSound(CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS2_YATTA);
			CSAudioManager.CloseSound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL1_AHHAAA);
			CSAudioManager.CloseSound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL2_EEE);
			
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_START);
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CROWED_CHEER);
		}
		
	}
	
	void FadeOutFinish()
	{
		CSAudioManager.CloseSound(CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS2_YATTA);
		CSAudioManager.CloseSound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL1_AHHAAA);
		CSAudioManager.CloseSound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL2_EEE);
		
		CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_START);
		CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CROWED_CHEER);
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
