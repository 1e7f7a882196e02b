/*
 * Shared enums whose explicit numbers are cast to int and passed as sound or voice indices to the
 * audio players.
 */
using UnityEngine;

#region 전역 방어막
public class CSGlobalDefineScript : MonoBehaviour
{
	public enum SOUND
	{
		OK_CLICK										= 0,
		CANCEL_CLICK								= 1,

		HAMMER_ROTATE								= 2,
		ROTATE_01										= 3,
		ROTATE_01_UP								= 4,
		ROTATE_02										= 5,
		ROTATE_02_UP								= 6,
		ROTATE_03   								= 7,
		ROTATE_03_UP								= 8,
		HAMMER_FLIGHT								= 9,
		HAMMER_LANDING							= 10,

		AUDIENCE										= 11,
		SCORE_COUNT									= 12,
		WHISTLE 										= 13,
		CHARACTER_JUMP 							= 14,
		SCORE_DISPLAY								= 15,
		HISCORE_DISPLAY								= 16
	}

	/// <summary>
	/// Each _01 entry sits directly before its _02 partner because CSAthleteVoicePlay adds a random
	/// 0 or 1 to the _01 value, so reordering would play the wrong voice.
	/// </summary>
	public enum ATHLETE_VOICE
	{
		IKIMASU = 0
		, ROTATE_01 = 1
		, ROTATE_02 = 2
		, SUCCESS_NORMAL_01 = 3
		, SUCCESS_NORMAL_02 = 4
		, SUCCESS_HISCORE_01 = 5
		, SUCCESS_HISCORE_02 = 6
		, FAIL_01 = 7
		, FAIL_02 = 8
		, FAIL_THROW = 9
	}

	public enum ATHLETE_TYPE
	{
		ATHLETE_01 = 0
		, ATHLETE_MAX = 1
	}
}
#endregion
