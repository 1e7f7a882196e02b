/*
 * Module registered under GAME_FAIL_MODULE. On its first run it tweens the ground object's scale,
 * raises the ShowPanel flag on an existing reward panel animator for early stages, and
 * instantiates a RewardPanel prefab under the UI anchor. Its last run destroys the panels it
 * holds.
 */
using UnityEngine;
using Holoville.HOTween;
using LibTapjoyAid;

public class CSGameFailModuleScript : CSModuleBaseScript
{
	public const CSGlobalEnum.MODULE_TYPE m_ModuleType = CSGlobalEnum.MODULE_TYPE.GAME_FAIL_MODULE;
	
	private GameObject m_Panel;
	private GameObject m_Panel2;
	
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
		// With one loop, the yoyo sequence plays forward once and does not reverse.
		Sequence mySequence = new Sequence(new SequenceParms().Loops(1, LoopType.Yoyo));
		// The target scale has x of 0, the same value CreateKirara sets on the ground.
		mySequence.Append(HOTween.To(CSGameManager.Instance.m_Ground_60d.transform,0.5f, new TweenParms().Ease(EaseType.EaseInOutBack).Prop("localScale",new Vector3(0f,145f,1f))));
		mySequence.Play();

		// AddStageCount keeps the counter between 0 and 3, which is below 4.
		if(CSGameManager.s_StageCount < 4)
		{
			GameObject.Find("RewardPanel4.6").GetComponent<Animator>().SetBool("ShowPanel",true);
		}
		m_Panel = CSDataCenterScript.Instance.LoadAndInstantiatePrefab("RewardPanel");
		// Parents first, then resets local position and scale so the panel sits at the anchor
		// origin at unit size.
		m_Panel.transform.parent = CSGameManager.Instance.m_UIAnchor.transform;
		m_Panel.transform.localPosition = Vector3.zero;
		m_Panel.transform.localScale = Vector3.one;
	}
	
	void FadeOutFinish()
	{
	}
	
	public override void DoLastRun()
	{
		if(m_Panel != null)
		{
			Destroy(m_Panel);
			m_Panel = null;
		}
		if(m_Panel2 != null)
		{
			Destroy(m_Panel2);
			m_Panel2 = null;
		}
	}
	
	public override void DoRun()
	{

	}
}
