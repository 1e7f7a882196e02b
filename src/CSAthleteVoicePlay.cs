using UnityEngine;

/// <summary>
/// 캐릭터의 목소리를 내주는 스크립트 던질준비가 완료될때까지의 이팩트와 캐릭터 위치 이동 .
/// 던지면서 넘어지는 와중의 이팩트와 캐릭터의 위치 이동 컨트롤.
/// 던졌을때 포물선과 만약 갱신이 되었을 경우의 캐릭터 이펙트와 이동 .
/// </summary>
public class CSAthleteVoicePlay : MonoBehaviour
{
	protected static CSAthleteVoicePlay instance;

	protected CSGlobalDefineScript.ATHLETE_TYPE ThisAthlete;

	public static CSAthleteVoicePlay Instance
	{
		get
		{
			if (instance == null)
			{
				return null;
			}

			return instance;
		}
	}

	void Awake ()
	{
		instance = this;
	}

	//  캐릭터 목소리 내주는 각각의 함수
	public void Ikimasu()
	{
		CSAudioManagerVoices.PlaySound((int)CSGlobalDefineScript.ATHLETE_VOICE.IKIMASU);
	}

	public void StartRotate ()
	{
		CSAudioManagerVoices.PlaySound ((int)CSGlobalDefineScript.ATHLETE_VOICE.ROTATE_01);
	}

	public void Rotate ()
	{
		// Gives 0 or 1, so this plays the first or the second voice of the pair; the other helpers
		// offset the same pick.
		int randomSelect = (int)(Random.value * 10) % 2;

		CSAudioManagerVoices.PlaySound (randomSelect + (int)CSGlobalDefineScript.ATHLETE_VOICE.ROTATE_01);
	}

	public void SuccessNormal () 
	{
		int randomSelect = (int)(Random.value * 10) % 2;

		CSAudioManagerVoices.PlaySound (randomSelect + (int)CSGlobalDefineScript.ATHLETE_VOICE.SUCCESS_NORMAL_01);
	}

	public void SuccessHiScore () 
	{
		int randomSelect = (int)(Random.value * 10) % 2;

		Debug.Log ("randomSelect : " + randomSelect);
		CSAudioManagerVoices.PlaySound (randomSelect + (int)CSGlobalDefineScript.ATHLETE_VOICE.SUCCESS_HISCORE_01);
	}

	public void ResultFail () 
	{
		int randomSelect = ((int)(Random.value * 10) % 2);

		CSAudioManagerVoices.PlaySound (randomSelect + (int)CSGlobalDefineScript.ATHLETE_VOICE.FAIL_01);
	}

	public void ThrowFail () 
	{
		CSAudioManagerVoices.PlaySound ((int)CSGlobalDefineScript.ATHLETE_VOICE.FAIL_THROW);
	}
}
