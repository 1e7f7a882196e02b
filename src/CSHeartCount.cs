using UnityEngine;
using Holoville.HOTween;
using System;
using System.Xml;					// xml 저장하기 위한 사용화된 xml 타입을 지원
using System.IO;					// 데이터 스트림의 읽고 쓰기 제공

/// <summary>
/// Hearts, capped at 10, regain one per 1200 s (20 min). passTime holds the seconds already counted
/// toward the next heart.
/// </summary>
public class CSHeartCount : MonoBehaviour
{
	DateTime lastDateTime;
	DateTime currentDateTime;
	DateTime gameStartDateTime;

	TimeSpan ts;
	float lastTime = 0.0f;
	float currentTime = 0.0f;
	int passTime = 0;
	int RecoverTime = 0;
	int RecoverHeart = 0;

	int Heart;

	void Awake()
	{
		if (PlayerPrefs.HasKey("Heart"))
		{
			Heart = PlayerPrefs.GetInt("Heart");
		}
		else
		{
			Heart = 10;
			PlayerPrefs.SetInt("Heart", 10);
		}
	}
	void Start()
	{
		gameStartDateTime = DateTime.Now;

		if (PlayerPrefs.HasKey("lastTime"))
		{
			// This parses text written by DateTime.ToString in the current culture, so a change of
			// locale can make it fail.
			lastDateTime = DateTime.Parse(PlayerPrefs.GetString("lastTime"));
		}
		else
		{
			lastDateTime = DateTime.Now;
			PlayerPrefs.SetString("lastTime", lastDateTime.ToString());
		}

		if (PlayerPrefs.HasKey("passTime"))
		{
			passTime = PlayerPrefs.GetInt("passTime");
		}
		else
		{
			passTime = 0;
			PlayerPrefs.SetInt("passTime", passTime);
		}

		TimeSpan takenTime = gameStartDateTime - lastDateTime;

		// Max keeps a backward clock, or a saved time in the future, from giving hearts. For example
		// 3000 s away plus 300 carried is 3300/1200, so 2 hearts, with 900 s carried over.
		RecoverHeart = Mathf.Max(0, (int)takenTime.TotalSeconds + passTime) / (60 * 20);

		if (Heart + RecoverHeart >= 10)
		{
			passTime = 0;
			PlayerPrefs.SetInt("Heart", 10);
		}

		else if (Heart + RecoverHeart < 10)
		{
			PlayerPrefs.SetInt("Heart", (Heart + RecoverHeart));
			passTime = (int)takenTime.TotalSeconds + passTime;
			passTime = passTime % (60 * 20);
		}
    }

    private void Update()
    {
		currentDateTime = DateTime.Now;

		ts = currentDateTime - gameStartDateTime;

		RecoverTime = passTime + (int)ts.TotalSeconds;
		// Progress and its time stamp are saved every frame so that a hard exit keeps the partial
		// time without counting it again at the next start.
		PlayerPrefs.SetInt("passTime", RecoverTime);
		PlayerPrefs.SetString("lastTime", currentDateTime.ToString());

		// On one elapsed period the clock restarts, a heart is added below the cap, and the Life
		// icon pulses even when already full.
		if (RecoverTime >= (60 * 20))
		{
			gameStartDateTime = DateTime.Now;
			passTime = 0;
			RecoverTime = 0;
			
			if (PlayerPrefs.GetInt("Heart") < 10)
			{ 
				PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") + 1);
			}
			GameObject.Find("Life").GetComponent<Animator>().SetTrigger("Scale");
		}

		else if (PlayerPrefs.GetInt("Heart") >= 10)
		{
			PlayerPrefs.SetInt("Heart", 10);
			gameStartDateTime = DateTime.Now;
			passTime = 0;
			RecoverTime = 0;
		}

		if(RecoverTime < 0)
		{
			RecoverTime = 0;
			passTime = 0;
		}
	}

    /// <summary>
    /// Stamps the time and progress on pause so offline recovery can be worked out at the next
    /// start.
    /// </summary>
    private void OnApplicationPause()
    {
		lastDateTime = DateTime.Now;
		PlayerPrefs.SetString("lastTime", lastDateTime.ToString());
		PlayerPrefs.SetInt("passTime", RecoverTime);
		PlayerPrefs.Save();
	}
}
