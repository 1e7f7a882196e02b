/*
 * Runs one throw round's input and on-screen sequence. Start shows a stage banner and then slides
 * in the energy slider and circle bar, and while the game is begun, Update feeds the slider value
 * to the player's spin speed each frame. Finger callbacks track circling around the screen centre
 * to set m_UpValue and lower the music. Lifting the finger ends input, hides the UI in two tweened
 * steps and throws with the roll angle and slider power. All four finger handlers are gated by
 * CSGameManager.m_GameIsBegin.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections;

public class CSFingerMove : MonoBehaviour {
	
	protected static CSFingerMove s_Instance;
	/// <summary>
	/// Logs a message when no instance has run Awake yet, but still returns the null reference.
	/// </summary>
	public static CSFingerMove Instance
	{
		get
		{
			if (s_Instance == null)
			{
				Debug.Log ("You must add this script to a gameobject!!!");
			}
			return s_Instance;
		}
	}

	public GameObject m_FingerGesture;
	public GameObject m_EngrySlider;
	public GameObject m_UICircleBarPanel;

	public UISprite m_InfoBackground;
	public GameObject m_InfoLabelRoot;
	public UILabel   m_RoundLabel;
	public UILabel m_RoundLabelNum;
	public UILabel m_RoundThrow;

	[HideInInspector]
	public Transform m_SliderAnchor;
	[HideInInspector]
	public UIAnchor m_CircleAnchor;

	public float m_DownValue;
	/// <summary>
	/// Per-frame step set by the finger callbacks: 0.28×dt when circling clockwise over the circle,
	/// -0.14×dt when circling counter-clockwise, 0.07×dt off the circle, and 0.05×dt when a finger
	/// starts resting.
	/// </summary>
	public float m_UpValue;
	protected Vector3 m_LastPos = Vector3.zero;

	public bool m_IsFingerHoverCircle;
	public bool m_IsGameSuccess;

	public float m_ThrowPath;

	public GameObject m_EffectFingerHoverCircle;

	void Awake()
	{
		// The decay step is taken again from each frame's deltaTime in Update.
		m_DownValue = Time.deltaTime * -0.1f;
		s_Instance = this;
	}

	void Start()
	{
		m_SliderAnchor = m_EngrySlider.GetComponent<Transform>();
		m_CircleAnchor = m_UICircleBarPanel.GetComponent<UIAnchor>();

		CSGameManager.Instance.m_GameIsBegin = true;
		m_FingerGesture.SetActive(false);

		m_InfoBackground.gameObject.SetActive(false);
		m_InfoLabelRoot.gameObject.SetActive(false);

		m_SliderAnchor.position = new Vector3(280, -20, 0);
		m_CircleAnchor.pixelOffset.y = -700;

		ShowStage(CSGameManager.s_StageCount);
	}

	void Update()
	{
		m_DownValue = Time.deltaTime * -0.1f;

		// While the flag stays set, a new FingerGesture coroutine is started every frame, and each
		// one shows the gesture hint 2.5 s later.
		if (CSGameManager.Instance.UIFingerMove)
			StartCoroutine("FingerGesture");

		if (CSGameManager.Instance.m_GameIsBegin)
		{

			UISlider slider = m_EngrySlider.GetComponent<UISlider>();
			if (slider != null)
			{
				// The slider reaches the player's spin speed only until the finger lifts, because
				// OnFingerUp clears m_GameIsBegin.
				CSPlayerControllerScript.Instance.SetRotateSpeed(slider.value);
			}
		}
	}

	IEnumerator FingerGesture()
	{
		yield return new WaitForSeconds(2.5f);

		m_FingerGesture.SetActive(true);
	}

	public void ShowStage(int StageCount)
	{
		// Stages 1 to 3 read their texts from scene UI Text objects; any other count keeps
		// whatever the labels already held.
		if(StageCount == 1)
		{
			m_RoundLabel.text = GameObject.Find("1stStageThrow").GetComponent<UnityEngine.UI.Text>().text;
			m_RoundLabelNum.text = GameObject.Find("1stStageNumLabel").GetComponent<UnityEngine.UI.Text>().text;
			m_RoundThrow.text = GameObject.Find("ThrowText").GetComponent<UnityEngine.UI.Text>().text;
		}
		else if(StageCount == 2)
		{
			m_RoundLabel.text = GameObject.Find("2ndStageThrow").GetComponent<UnityEngine.UI.Text>().text;
			m_RoundLabelNum.text = GameObject.Find("2ndStageNumLabel").GetComponent<UnityEngine.UI.Text>().text;
			m_RoundThrow.text = GameObject.Find("ThrowText").GetComponent<UnityEngine.UI.Text>().text;
		}
		else if(StageCount == 3)
		{
			m_RoundLabel.text = GameObject.Find("3rdStageThrow").GetComponent<UnityEngine.UI.Text>().text;
			m_RoundLabelNum.text = GameObject.Find("3rdStageNumLabel").GetComponent<UnityEngine.UI.Text>().text;
			m_RoundThrow.text = GameObject.Find("ThrowText").GetComponent<UnityEngine.UI.Text>().text;
		}

		m_InfoBackground.height = 0;
		m_InfoLabelRoot.transform.localPosition = new Vector3(-500, -30, 0);

		m_InfoLabelRoot.SetActive(true);
		m_InfoBackground.gameObject.SetActive(true);
		// Five steps play once, about 2 s in all: the background grows to 175, the labels slide
		// from x -500 to 0, a 0.5 s tween to the same spot holds them, they leave to x 500, and
		// the background shrinks to 0 before ShowSlideCircle runs.
		Sequence mySeq = new Sequence(new SequenceParms()
			.Loops(1, LoopType.Yoyo)
			.OnComplete(ShowSlideCircle));
		mySeq.Append(HOTween.To(m_InfoBackground, 0.5f, new TweenParms()
			.Prop("height", 175)
			.Ease(EaseType.EaseOutQuint)));
		mySeq.Append(HOTween.To(m_InfoLabelRoot.transform, 0.25f, new TweenParms()
			.Prop("localPosition", new Vector3(0, -30, 0))
			.Ease(EaseType.EaseOutBack)));
		mySeq.Append(HOTween.To(m_InfoLabelRoot.transform, 0.5f, new TweenParms()
			.Prop("localPosition", new Vector3(0, -30, 0))));
		mySeq.Append(HOTween.To(m_InfoLabelRoot.transform, 0.25f, new TweenParms()
			.Prop("localPosition", new Vector3(500, -30, 0))
			.Ease(EaseType.EaseInBack)));
		mySeq.Append(HOTween.To(m_InfoBackground, 0.5f, new TweenParms()
			.Prop("height", 0)
			.Ease(EaseType.EaseInQuint)));
		mySeq.Play();
	}

	public void ShowSlideCircle()
	{
		m_InfoLabelRoot.SetActive(false);
		m_InfoBackground.gameObject.SetActive(false);

		Sequence mySeq = new Sequence(new SequenceParms()
			.Loops(1, LoopType.Yoyo)
			.OnComplete(ShowSlideCircleComplete));
		mySeq.Append(HOTween.To(m_CircleAnchor, 0.5f, new TweenParms()
			.Prop("pixelOffset", Vector2.zero)
			.Ease(EaseType.EaseOutBack)));
		// Insert at time 0 runs the slider move alongside the circle's, so both finish within the
		// same 0.5 s.
		mySeq.Insert  (0.0f, HOTween.To(m_SliderAnchor, 0.5f, new TweenParms()
			.Prop("localPosition", new Vector3(235, 0, 0))
			.Ease(EaseType.EaseOutQuint)));
		mySeq.Play();
	}

	private void ShowSlideCircleComplete()
	{
	}

	private void OnFingerMove(FingerMotionEvent e)
	{
		if (!CSGameManager.Instance.m_GameIsBegin)
			return;

		if (e.Phase == FingerMotionPhase.Started)
		{

		}
		else if (e.Phase == FingerMotionPhase.Updated)
		{
			bool isClockWise = false;
			// Directions are measured from the screen centre. With the last point right of centre,
			// Cross(last, forward) points down, so a new point below centre gives a positive dot
			// and counts as clockwise on screen.
			Vector3 center = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			Vector3 curPos = new Vector3(e.Position.x, e.Position.y, 0);
			Vector3 last = (m_LastPos - center).normalized;
			Vector3 current = (curPos - center).normalized;

			Vector3 pre = Vector3.Cross(last, Vector3.forward).normalized;

			if (Vector3.Dot(pre, current) > 0)
			{
				isClockWise = true;
			}

			m_LastPos = new Vector3(e.Position.x, e.Position.y, 0);

			if (m_IsFingerHoverCircle)
			{
				if (isClockWise) {
					m_UpValue = Time.deltaTime * 0.28f;
				} else {
					m_UpValue = Time.deltaTime * -0.14f;
				}
			}
			else
				m_UpValue = Time.deltaTime * 0.07f;
		}
		else if (e.Phase == FingerMotionPhase.Ended)
		{

		}
	}

	private void OnFingerStationary(FingerMotionEvent e)
	{
		if (!CSGameManager.Instance.m_GameIsBegin)
			return;
		
		if (e.Phase == FingerMotionPhase.Started)
		{
            m_UpValue = Time.deltaTime * 0.05f;
		}
		else if (e.Phase == FingerMotionPhase.Updated)
		{
			
		}
		else if (e.Phase == FingerMotionPhase.Ended)
		{
			
		}
	}

	private void OnFingerDown(FingerDownEvent e)
	{
		if (!CSGameManager.Instance.m_GameIsBegin)
			return;
		
		// Music drops to 0.2 while the finger is down and returns to 0.8 on release; both changes
		// are skipped when the volume is 0.
		if (CSAudioManager.m_AudioManager.m_MusicVolume != 0) {
			CSAudioManager.SetMusicVolume (0.2f, true, 1.0f);
		}
	}

	private void OnFingerUp(FingerUpEvent e)
	{
		if (!CSGameManager.Instance.m_GameIsBegin)
			return;
		
		// The flag is cleared first so that every handler and the slider feed stop, and
		// OnHideGameUIStep1 runs only once until the flag is set again.
		CSGameManager.Instance.m_GameIsBegin = false;
		OnHideGameUIStep1();

		if (CSAudioManager.m_AudioManager.m_MusicVolume != 0) {
			CSAudioManager.SetMusicVolume (0.8f, true, 1.0f);
		}
	}

	public void OnHideGameUIStep1()
	{
		// Stopping the spin first freezes the angle that Step2 later reads through ReturnAmount.
		CSRollAnimation.Instance.StopUpdate();

		Sequence mySeq = new Sequence(new SequenceParms()
			.Loops(1, LoopType.Yoyo)
			.OnComplete(OnHideGameUIStep2));
		mySeq.Append(HOTween.To(m_EngrySlider.transform, 0.5f, new TweenParms()
			.Ease(EaseType.EaseInOutBack)
			.Prop("localPosition", new Vector3(690, -300, 0))));
		// Both panels slide away together over 0.5 s, and OnHideGameUIStep2 runs when they finish.
		mySeq.Insert(0.0f, HOTween.To(m_UICircleBarPanel.transform, 0.5f, new TweenParms()
			.Ease(EaseType.EaseInOutBack)
			.Prop("localPosition", new Vector3(0.0f, -700, 0))));
		mySeq.Play();
	}

	public void OnHideGameUIStep2()
	{
		CSRecordPanelScript.Instance.HidePanel();

		m_EngrySlider.SetActive(false);
		m_UICircleBarPanel.SetActive(false);
		
		m_FingerGesture.SetActive(false);
		
		float curAmount = CSRollAnimation.Instance.ReturnAmount();
		CSPlayMode.Instance.ThrowAnime(curAmount);
		
		UISlider slider = m_EngrySlider.GetComponent<UISlider>();
        // The 0 to 1 slider value is scaled to 0 to 100 as power; for example 0.65 gives 65.
        CSPlayerControllerScript.Instance.DoThrowBall(m_IsGameSuccess, m_ThrowPath, slider.value * 100);
        
		if (m_IsGameSuccess)
		{
			Sequence mySeq = new Sequence(new SequenceParms()
				.Loops(1, LoopType.Yoyo));
            mySeq.Append(HOTween.To(CSGameManager.Instance.m_Ground_60d.transform, 0.5f, new TweenParms()
			                        .Ease(EaseType.EaseInOutBack)
			                        .Prop("localScale",  new Vector3(75, 145, 1))));
			mySeq.Play();
		}
	}

	/// <summary>
	/// The score is ignored, and both overloads go straight to ChangeMoudleStep1.
	/// </summary>
	public void ChangeMoudleStep(float _Score)
	{
		ChangeMoudleStep1();
	}

	public void ChangeMoudleStep()
	{
		ChangeMoudleStep1();
	}

	public void ChangeMoudleStep1()
	{
		if (m_IsGameSuccess)
		{
			// Stages below 4 fade before switching modules; otherwise the switch is immediate.
			// The win module follows success and the fail module follows failure.
			if (CSGameManager.s_StageCount < 4)
			{
				CSFadeSystemScript.Instance.FadeIn(ChangeMoudleStep2, 0.2f);
			}
			else
			{
				ChangeMoudleStep2();
			}
		}
		else
		{
			ChangeMoudleStep2();
		}
	}

	public void ChangeMoudleStep2()
	{
		if (m_IsGameSuccess)
		{
			CSModuleControlScript.Instance.ChangeModule(CSModuleControlScript.MODULE_INDEX.GAME_WIN_MODULE);
		}
		else
		{
			CSModuleControlScript.Instance.ChangeModule(CSModuleControlScript.MODULE_INDEX.GAME_FAIL_MODULE);
		}
	}
}
