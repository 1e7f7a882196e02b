/*
 * Shows the result screen after a stage. It first copies the player's score and success flag into
 * the game manager's per-stage record. While the stage counter is below 4 it animates one result
 * card; otherwise it plays a final summary of the three stored stages. The summary is one HOTween
 * sequence that slides the stage cards in and out, brings in the total and counts a reward amount
 * up, with TweenUpdate refreshing labels and stars on each step. When the sequence ends,
 * ShowFinalRewardComplete grades the total into five bands, saves the reward and any new high
 * score, plays voices and places the retry and video prompts.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class CSRewardPanel : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; the Instance getter only logs when this is still null and returns it anyway.
	/// </summary>
	protected static CSRewardPanel s_Instance;
	string Distance;
	public UILabel NewRecored;
	public CSRewardScore RewardScoreCount;

	public GameObject m_ButtonRoot;
	public GameObject m_RetryButton;
	public GameObject m_FacebookButton;
	public GameObject m_TwitterButton;
	public GameObject m_HideButton;

	int PlayTimes;
	float TimeCount;

	public GameObject m_FinalRewardRoot;
	public CSRewardStageScoreScript m_NormalStageReward;
	public CSRewardStageScoreScript[] m_FinalStageReward;
	public GameObject m_TotalTitle;
	public CSRewardStageScoreScript m_TotalReward;
	public UILabel m_TotalScoreLabel;
	/// <summary>
	/// HOTween animates this by its name string in ShowFinalReward, so renaming it breaks the
	/// count-up; it ends at RewardMoney, not at the total score.
	/// </summary>
	public float m_ScoreForTween;

	protected bool m_IsSuccess;
	protected float m_Score;
	public float m_TotalScore;
	public CSRewardShineStarScript[] m_Stars;

	GameObject player = null;

	/// <summary>
	/// Money granted for the final total. It is set by the tier table in ShowFinalReward and saved
	/// as "earnMoney" when the summary finishes.
	/// </summary>
	float RewardMoney;

	public static CSRewardPanel Instance
	{
		get
		{
			if(s_Instance == null)
			{
				Debug.Log("You must add this script to a gameobject!!!");
			}
			return s_Instance;		
		}
	}

	void Awake()
	{
		s_Instance = this;
		// Both button groups start hidden; ShowRetryButton reveals the hide button once a result
		// animation finishes.
		m_ButtonRoot.SetActive(false);
		m_HideButton.SetActive(false);
	}

	void Start()
	{
		m_IsSuccess = CSPlayerControllerScript.Instance.m_IsSuccess;

		m_Score = CSPlayerControllerScript.Instance.m_Score;

		// s_StageCount is one-based here, so stage 1 writes slot 0; ShowFinalReward later reads
		// slots 0 to 2 back from this record.
		CSGameManager.Instance.m_StageInfo[CSGameManager.s_StageCount-1].m_IsSuccess = m_IsSuccess;
		CSGameManager.Instance.m_StageInfo[CSGameManager.s_StageCount-1].m_Score = m_Score;

		if(CSGameManager.s_StageCount < 4)
		{
			m_FinalRewardRoot.SetActive(true);
			m_NormalStageReward.gameObject.SetActive(true);
			m_NormalStageReward.SetScoreInfo(CSGameManager.s_StageCount, m_Score, m_IsSuccess);
			m_NormalStageReward.gameObject.transform.localPosition = new Vector3(0,600,0);
			// Drops the card from y=600 to the centre in 0.5 s. Loops(1, Yoyo) plays it once, then
			// ShowNormalRewardComplete plays the voice and shows the buttons.
			HOTween.To(m_NormalStageReward.gameObject.transform, 0.5f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutBack).Loops(1, LoopType.Yoyo).OnComplete(ShowNormalRewardComplete));
		}
		else
		{
			m_FinalRewardRoot.SetActive(true);
			m_NormalStageReward.gameObject.SetActive(false);
			ShowFinalReward();
		}

		// Only the first two stage scores go to the record panel.
		if(CSGameManager.s_StageCount == 1)
		{
			CSRecordPanelScript.Instance.SetFirstScore(m_Score);
		}
		else if(CSGameManager.s_StageCount == 2)
		{
			CSRecordPanelScript.Instance.SetSecondScore(m_Score);
		}
	}

	void ShowNormalRewardComplete()
	{
		// Reads the flag live from the player controller rather than from the copy taken in Start.
		if(CSPlayerControllerScript.Instance.m_IsSuccess)
		{
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.RESULT_SUCCESS);
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS2_YATTA);
		}
		else
		{
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL2_EEE);
		}

		ShowRetryButton();
	}

	public void ShowFinalReward()
	{
		// Fills each summary card from the stored stage record and parks it off-screen left at
		// x=-610, 100 units apart (y=150, 50, -50), ready to slide in.
		for(int i = 0; i < m_FinalStageReward.Length; ++i)
		{
			float score = CSGameManager.Instance.m_StageInfo[i].m_Score;
			bool isSuccess = CSGameManager.Instance.m_StageInfo[i].m_IsSuccess;
			m_FinalStageReward[i].SetScoreInfo(i+1, score, isSuccess);
			m_FinalStageReward[i].transform.localPosition = new Vector3(-610, 150 - (100 * i),0);
		}
		m_TotalTitle.transform.localPosition = new Vector3(0,600,0);
		m_TotalReward.transform.localPosition = new Vector3(-610, 0,0);

		m_TotalScore = CSGameManager.Instance.m_StageInfo[0].m_Score + CSGameManager.Instance.m_StageInfo[1].m_Score + CSGameManager.Instance.m_StageInfo[2].m_Score;//Cal total score

		// Higher totals earn a larger multiplier, and the result is floored to a whole amount.
		// E.g. 250 falls in (200, 290], so 250 × 0.8 = 200; 301 gives floor(270.9) = 270. A
		// negative total matches no tier and leaves RewardMoney unchanged.
		if(m_TotalScore >= 0 && m_TotalScore <= 200)
        {
			RewardMoney = Mathf.Floor(m_TotalScore * 0.7f);
        }
		else if(m_TotalScore > 200 && m_TotalScore <= 290)
        {
			RewardMoney = Mathf.Floor(m_TotalScore * 0.8f);
        }
		else if(m_TotalScore > 290 && m_TotalScore <= 380)
        {
			RewardMoney = Mathf.Floor(m_TotalScore * 0.9f);
        }
		else if(m_TotalScore > 380 && m_TotalScore <= 499)
        {
			RewardMoney = Mathf.Floor(m_TotalScore * 1f);
        }
		else if(m_TotalScore > 499)
        {
			RewardMoney = Mathf.Floor(m_TotalScore * 1.1f);
        }

		// Runs every step below once, in order; the whole timeline must finish before
		// ShowFinalRewardComplete grades the result and shows the buttons.
		Sequence mySequence = new Sequence(new SequenceParms().Loops(1, LoopType.Yoyo).OnComplete(ShowFinalRewardComplete));
		mySequence.Append(HOTween.To(m_TotalTitle.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(0,350,0)).Ease(EaseType.EaseOutCubic)));

		// Slides the three cards in one after another, 0.12 s each, to y=150, -50 and -250.
		mySequence.Append(HOTween.To(m_FinalStageReward[0].transform, 0.12f, new TweenParms().Prop("localPosition", new Vector3(0,150,0)).Ease(EaseType.EaseOutQuint)));
		mySequence.Append(HOTween.To(m_FinalStageReward[1].transform, 0.12f, new TweenParms().Prop("localPosition", new Vector3(0,-50,0)).Ease(EaseType.EaseOutQuint)));
		mySequence.Append(HOTween.To(m_FinalStageReward[2].transform, 0.12f, new TweenParms().Prop("localPosition", new Vector3(0,-250,0)).Ease(EaseType.EaseOutQuint)));

		// Tweening to the position the card already has acts as a 1.5 s hold so the scores can be
		// read.
		mySequence.Append(HOTween.To(m_FinalStageReward[2].transform, 1.5f, new TweenParms().Prop("localPosition", new Vector3(0,-250,0)).Ease(EaseType.EaseOutQuint)));

		// The cards leave to the right in reverse order, last card first, before the total slides
		// in.
		mySequence.Append(HOTween.To(m_FinalStageReward[2].transform, 0.12f, new TweenParms().Prop("localPosition", new Vector3(610,-250,0)).Ease(EaseType.EaseInQuint)));
		mySequence.Append(HOTween.To(m_FinalStageReward[1].transform, 0.12f, new TweenParms().Prop("localPosition", new Vector3(610,-50,0)).Ease(EaseType.EaseInQuint)));
		mySequence.Append(HOTween.To(m_FinalStageReward[0].transform, 0.12f, new TweenParms().Prop("localPosition", new Vector3(610,150,0)).Ease(EaseType.EaseInQuint)));

		mySequence.Append(HOTween.To(m_TotalReward.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(0,0,0)).Ease(EaseType.EaseOutQuad)));

		// With a positive total, the reward counts up from the current m_ScoreForTween to
		// RewardMoney over 3 s and calls TweenUpdate on each step. With a zero or negative total,
		// the label only shows "0.00" and no count-up runs. Both paths open the panel animator and
		// move the Player-tagged object into the result pose.
		if(m_TotalScore > 0)
        {
			mySequence.Append(HOTween.To(this, 3f, new TweenParms().Prop("m_ScoreForTween", RewardMoney).Ease(EaseType.EaseOutExpo).OnUpdate(TweenUpdate)));
			GameObject.Find ("FinalRewardPanel4.6").GetComponent<Animator>().SetBool("ShowPanel",true);
			// Started by name, so the string must match the coroutine method; it runs alongside
			// the sequence, not inside it.
			StartCoroutine("FinalScoreAnimation");
			FindCurrentGameObject();
			player.GetComponent<Transform>().position = new Vector3(-0.35f,0.2f,-1.1f);
		}
		else
        {
			m_TotalScoreLabel.text = "0.00";
			GameObject.Find ("FinalRewardPanel4.6").GetComponent<Animator>().SetBool("ShowPanel",true);
			FindCurrentGameObject();
			player.GetComponent<Transform>().position = new Vector3(-0.35f,0.2f,-1.1f);

		}
		mySequence.Play();

		// Stops any result voice still playing from the stage before the calculation sounds start.
		CSAudioManager.CloseSound(CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS2_YATTA);
		CSAudioManager.CloseSound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL1_AHHAAA);
		CSAudioManager.CloseSound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL2_EEE);

		CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CACULATE_SCORE);
		CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_WAITRESULT_DOUYO);
	}

	void ShowFinalRewardComplete()
	{
		
		// Called first because it moves RetryButton to x=300 on stages other than 3; the
		// assignments below then override that with (22, -366).
		ShowRetryButton();
		// Grades the total into performance levels 1 to 5 with the bands [0,100], (100,200],
		// (200,290], (290,380] and above 380. High scores are checked only from level 3 up. A
		// negative total matches no band, so nothing is saved.
		if(m_TotalScore >= 0 && m_TotalScore <= 100)
		{
			PlayerPrefs.SetFloat("earnMoney",RewardMoney);
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL1_AHHAAA);
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.BOOOOOOO);
			CSPlayerControllerScript.Instance.OnResultPerformance(1);
			GameObject.Find ("RetryButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(22f,-366f);
			WatchVideo();
		}
		else if(m_TotalScore > 100 && m_TotalScore <= 200)
		{
			PlayerPrefs.SetFloat("earnMoney",RewardMoney);
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL2_EEE);
			CSPlayerControllerScript.Instance.OnResultPerformance(2);
			GameObject.Find ("RetryButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(22f,-366f);
			WatchVideo();

		}
		else if(m_TotalScore > 200 && m_TotalScore <= 290)
		{
			PlayerPrefs.SetFloat("earnMoney",RewardMoney);
			// A new best is saved and gets the high-score voice instead of the normal success
			// sounds.
			if(m_TotalScore > CSPlayerDataScript.LoadHiScore())
			{
				CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS_HIGHSCORE);
				CSPlayerDataScript.SaveHiScore(m_TotalScore);
			}
			else
			{
				CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.RESULT_SUCCESS);
				CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS1_HONTONI);
			}
			CSPlayerControllerScript.Instance.OnResultPerformance(3);

			GameObject.Find ("RetryButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(22f,-366f);
			WatchVideo();
			
		}
		else if(m_TotalScore > 290 && m_TotalScore <= 380)
		{
			PlayerPrefs.SetFloat("earnMoney",RewardMoney);
			if(m_TotalScore > CSPlayerDataScript.LoadHiScore())
			{
				CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS_HIGHSCORE);
				CSPlayerDataScript.SaveHiScore(m_TotalScore);
			}
			else
			{
				CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.RESULT_SUCCESS);
				CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS3_YATTA);
			}
			CSPlayerControllerScript.Instance.OnResultPerformance(4);

			GameObject.Find ("RetryButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(22f,-366f);
			WatchVideo();
			
		}
		else if(m_TotalScore > 380)
		{
			PlayerPrefs.SetFloat("earnMoney",RewardMoney);
			if(m_TotalScore > CSPlayerDataScript.LoadHiScore())
			{
				CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS_HIGHSCORE);
				CSPlayerDataScript.SaveHiScore(m_TotalScore);
			}
			else
			{
				CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.RESULT_SUCCESS);
				CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS3_YATTA);
			}
			CSPlayerControllerScript.Instance.OnResultPerformance(5);

			GameObject.Find ("RetryButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(22f,-366f);
			WatchVideo();
			
		}
	}

	/// <summary>
	/// Runs on every step of the count-up: the NGUI label shows two decimals and the uGUI
	/// TotalMoney text a whole number. Stars fire each step while the value is inside a band, so
	/// they are triggered repeatedly. E.g. a reward of 270 passes 160–232 (OpenStar(1), m_Stars[0])
	/// and then 261–270 (OpenStar(0), m_Stars[1]); values between 232 and 261 trigger nothing.
	/// </summary>
	void TweenUpdate()
	{
		m_TotalScoreLabel.text = m_ScoreForTween.ToString("0.00");
		GameObject.Find ("TotalMoney").GetComponent<UnityEngine.UI.Text>().text = m_ScoreForTween.ToString("0");
		if(m_ScoreForTween >= 160 && m_ScoreForTween <= 232)
		{
			GameObject.Find ("FinalRewardPanel4.6").GetComponent<ShowStar>().OpenStar(1);
			m_Stars[0].ShineStar();
		}
		else if(m_ScoreForTween >= 261 && m_ScoreForTween <= 342)
		{
			GameObject.Find ("FinalRewardPanel4.6").GetComponent<ShowStar>().OpenStar(0);
			m_Stars[1].ShineStar();
		}
		else if(m_ScoreForTween >= 381)
		{
			GameObject.Find ("FinalRewardPanel4.6").GetComponent<ShowStar>().OpenStar(2);
			GameObject.Find ("FinalRewardPanel4.6").GetComponent<ShowStar>().StarEffects();
			m_Stars[2].ShineStar();
		}
	}

	/// <summary>
	/// On success the score label counts up, and its own completion callback shows the buttons. On
	/// failure the buttons appear at once and the score label is hidden.
	/// </summary>
	void ShowStageScore()
	{
		if(CSPlayerControllerScript.Instance.m_IsSuccess)
		{
			RewardScoreCount.SetScore(CSPlayerControllerScript.Instance.m_Score);
			Debug.Log(CSPlayerDataScript.LoadHiScore());

			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.RESULT_SUCCESS);
			
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_SUCCESS2_YATTA);

		}
		else
		{
			ShowRetryButton();
			RewardScoreCount.gameObject.SetActive(false);
			NewRecored.text = "You Fail!";
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL2_EEE);
		}
	}

	public void ShowRetryButton()
	{
		// Both branches hide the button root and show the hide button; only stages other than 3
		// also move RetryButton to (300, -366.5).
		if (CSGameManager.s_StageCount == 3)
		{
			m_ButtonRoot.SetActive(false);
			m_HideButton.SetActive(true);
		}
		else
		{
			m_ButtonRoot.SetActive(false);
			m_HideButton.SetActive(true);
			GameObject.Find ("RetryButton").GetComponent<RectTransform>().anchoredPosition = new Vector2(300f,-366.5f);
		}
	}

	void OnClickShareFacebook()
	{
		Debug.Log("On Click Share facebook");
	}

	void OnClickShareLine()
	{
		Debug.Log("On Click Share line");
	}

	void OnClickShareTwitter()
	{
		Debug.Log("On Click Share twitter");
	}

	/// <summary>
	/// Looks up the Player-tagged object on every call instead of keeping a cached reference.
	/// </summary>
	void FindCurrentGameObject()
	{
		player = null;
		player = GameObject.FindGameObjectWithTag("Player");
	}

	void WatchVideo()
	{
		// Only runs when the video service is connected. Random.Range(0,100) returns 0 to 99, so
		// 51 of 100 outcomes slide the prompt in and the rest keep it out.
		if(TapjoyDelegate.Instance.isConnected)
		{
			if(Random.Range(0,100) <= 50)
			GameObject.Find ("WatchVideo").GetComponent<Animator>().SetBool("SlideIn",true);
			else
			GameObject.Find ("WatchVideo").GetComponent<Animator>().SetBool("SlideIn",false);
		}

	}

	/// <summary>
	/// Pulses the three stage score labels 0.5 s apart, starting 0.5 s after the summary begins.
	/// </summary>
	IEnumerator FinalScoreAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("1stStageScoreLabel").GetComponent<Animator>().SetTrigger("Scale");
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("2ndStageScoreLabel").GetComponent<Animator>().SetTrigger("Scale");
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("3rdStageScoreLabel").GetComponent<Animator>().SetTrigger("Scale");
	}
}
