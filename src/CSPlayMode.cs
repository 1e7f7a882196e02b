/*
 * Singleton whose hooks are mostly empty. ThrowAnime(float) is the only one that does work: it
 * turns an angle into a success flag and a throw path on CSFingerMove. GetScore returns a
 * constant.
 */
using UnityEngine;
/// <summary>
/// 인게임애 관련된 스크립트 들을 관리하는 클래스
/// </summary>
public class CSPlayMode : MonoBehaviour
{
	protected static CSPlayMode instance;
	
	public static CSPlayMode Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake () 
	{
		instance = this;
	}

	void Update () {
	}

	void ThrowStart () {
	}

	void CallRotateAnimation ()
	{
	}

	void GoToReward ()
	{
		
	}

	void GoToFail ()
	{
	}

	void HideKiraraHummer ()
	{
	}
	
	void ShowKiraraHummer() {
	}

	void MakeHammer (Vector3 HammerPoint) {
	}

	void ChangeBackground ()
	{
	}

	void KiraraPosition ()
	{
		
	}

	public void SetSpeed (float addSpeed)
	{
	}
    
	public void SlowSpeed (float SlowSpeed) 
	{
	}

	public void ThrowHammer() 
	{
	}

	public void SaveEndPoint (Vector3 point, bool isStop) 
	{
	}

	public void ThrowAnime() 
	{
	}
    
	public void ThrowAnime (float upPoint) {
		float resultForce;
        
		// Between 300 and 360 the path scales from 0.3 down to 0. For example, 330 gives
		// (360-330)/60*0.3 = 0.15. Between 0 and 60 it scales from 0 to -0.3, so 30 gives -0.15.
		// Exactly 0 or 360 gives 0. Anything else fails with -0.3, including 300, 60, 180 and
		// values outside 0 to 360.
		if (upPoint < 360 && upPoint > 300)
		{
			CSFingerMove.Instance.m_IsGameSuccess = true;
			resultForce = (360 - upPoint) / 60 * 0.3f;
		}
		else if (upPoint < 60 && upPoint > 0)
		{
			CSFingerMove.Instance.m_IsGameSuccess = true;
			resultForce = upPoint / 60 * -0.3f;
		}
		else if (upPoint == 0 || upPoint == 360)
		{
			CSFingerMove.Instance.m_IsGameSuccess = true;
			resultForce = 0;
		}
		else
		{
			CSFingerMove.Instance.m_IsGameSuccess = false;
			resultForce = -0.3f;
		}
        
		CSFingerMove.Instance.m_ThrowPath = resultForce;
	}
	
	public void ResetPlayer ()
	{
	}
	
	public void SetDirection (float inputDirection)
	{
	}

	public float GetScore ()
	{
		// Always 0.1, whatever the game state.
		return 0.1f;
	}
}
