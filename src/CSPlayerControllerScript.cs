using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class CSPlayerControllerScript : MonoBehaviour {
	/// <summary>
	/// Spawn point of the thrown hammer, and also the origin from which the landing distance is
	/// measured.
	/// </summary>
	public Vector3 m_BallCreatePoint = new Vector3(0, 2, 2);
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one Instance returns.
	/// </summary>
	protected static CSPlayerControllerScript s_Instance;
	public bool		m_IsSuccess;
	public GameObject	m_Ball;
	protected Animator	m_Animator;
	public GameObject	m_InstanceHammer;
	protected GameObject	m_FlyHammer;
	protected GameObject	m_FailHammer;
	protected float		m_ThrowXAxis;
	protected float		m_ThrowSpeed;
	public float		m_Score;
	public ParticleSystem m_RotateEffect;
	public GameObject m_RotateEffect_Max;

	/// <summary>
	/// Once-only guards for the score hand-off, the fail drop and the throw.
	/// </summary>
	protected bool		m_IsAlreadyCalculate;
	protected bool		m_IsAlreadyDropHammer;
	protected bool		m_IsAlreadyThrowBall;

    //-----------Effect-------------
    public UniSplineComponent[] m_EffectSpline;
    /// <summary>
    /// Seconds between result effects. A value of 0 spawns one effect every frame while
    /// m_ShowEffect is set.
    /// </summary>
    public float m_ShowEffectDuration; 
    protected float m_Timer;
    /// <summary>
    /// 0 spawns no effect, 1 spawns hearts and 2 spawns stars. OnSuccessResult1 and
    /// OnSuccessResult2 set it.
    /// </summary>
    protected int m_ShowEffect;
    protected float m_Temp;
    public float m_earnMoney;

	public static CSPlayerControllerScript Instance{
		get
		{
			// Only logs a message, so callers still receive null when no instance has woken.
			if( s_Instance == null )
				Debug.Log("You must add this script to a gameobject!!!");
			return s_Instance;
		}
	}
	void Awake(){
		s_Instance = this;
	}

	// Use this for initialization
	void Start () {
		m_IsSuccess = false;
		m_Animator = gameObject.GetComponent<Animator>();
		// Particles start silent and only begin once SetRotateSpeed gives them a rate.
		m_RotateEffect.emissionRate = 0;
		m_RotateEffect_Max.SetActive( false );
	}
	
	// Update is called once per frame
	void Update () {
        if (m_ShowEffect > 0) {
            m_Timer += Time.deltaTime;
            // The timer resets to 0 rather than subtracting the duration, so any overshoot is
            // dropped. With a 0.5 s duration at 60 fps, an effect appears about every 30 frames.
            if (m_Timer >= m_ShowEffectDuration) {
                m_Timer = 0;

                GameObject l_g = null;
                if (m_ShowEffect == 1)
                {
                    l_g = CSDataCenterScript.Instance.LoadAndInstantiatePrefab("ResultHeart");
                    l_g.transform.parent = transform;
                }
                else if (m_ShowEffect == 2)
                {
                    l_g = CSDataCenterScript.Instance.LoadAndInstantiatePrefab("ResultStar");
                    l_g.transform.parent = transform;
                }

                CSResultEffectSplineScript l_e = l_g.GetComponent<CSResultEffectSplineScript>();
                // The integer Random.Range excludes its upper bound, so any spline from index 0 to
                // Length-1 can be picked.
                l_e.m_spline = m_EffectSpline[Random.Range(0, m_EffectSpline.Length)];
                l_e.Init();
            }
        }
    }

	public void	SetRotateSpeed( float Speed ){
		m_Animator.SetFloat("RotateSpeed", Speed);
        // Emission scales with speed, so 0.5 gives 10 particles per second. The max effect shows
        // only from 0.95 upward.
        m_RotateEffect.emissionRate = Speed * 20;
		if( Speed >= 0.95f ){
			m_RotateEffect_Max.SetActive( true );
		}else{
			m_RotateEffect_Max.SetActive( false );
		}
	}
	public void DoThrowBall( bool IsSuccess, float X_Axis, float ThrowSpeed ){
		CSGameManager.Instance.m_BallHitTrigger.SetActive( true );

		// A rotate speed of zero or below is lifted to a small positive value before the Throw
		// flag is set.
		if( m_Animator.GetFloat("RotateSpeed") <= 0 )
			m_Animator.SetFloat("RotateSpeed", 0.01f);

		m_Animator.SetBool("Throw", true );
		m_IsSuccess = IsSuccess;		
		m_ThrowSpeed = ThrowSpeed;
		m_ThrowXAxis = X_Axis;
		m_RotateEffect.emissionRate = 0;
		m_RotateEffect_Max.SetActive( false );	
		if( CSGameManager.s_StageCount >= 3 ){
			if( m_IsSuccess ){
				OnSuccess();
			}else{
				OnFail();
			}
		}else{
			if( m_IsSuccess ){
				OnSuccess();
			}else{
				OnFail();
			}			
		}
	}
	public void OnWaitResult(){
		Quaternion l_Target = Quaternion.identity;
		l_Target.eulerAngles = new Vector3(0, 180, 0);
		GameObject.FindGameObjectWithTag("Player").transform.rotation = l_Target;

		m_Animator.SetBool("IsWaitResult", true );
	}
	private void OnFinalSuccess(){
		m_Animator.SetBool("IsFinalSuccess", true );
	}
	// Success or Fail
	private void OnSuccess(){
		// IsSuccess values used in this class: 1 for a throw success, -3 for a throw fail, -2 or
		// -1 for a fall on the ground, and 2 for a landed hammer.
		m_Animator.SetInteger("IsSuccess", 1);
	}
	private void OnFail(){
		m_Animator.SetInteger("IsSuccess", -3);
	}
	// Most Happy Or Most Soory
	public void	OnResultPerformance( int Result ){
        // Reads the float saved under earnMoney and truncates it. It adds the integer shown in
        // MoneyCount, then writes the sum as a string under PlayerMoney. For example, 120.7 stored
        // plus a label of 35 gives 155. int.Parse throws if the label is not a whole number.
        m_earnMoney = (int)PlayerPrefs.GetFloat("earnMoney");
        m_earnMoney += int.Parse(GameObject.Find("MoneyCount").GetComponent<Text>().text);
        PlayerPrefs.SetString("PlayerMoney", m_earnMoney.ToString());
        PlayerPrefs.Save();
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CoinSound);
        GameObject.Find("MoneyCount").GetComponent<Text>().text = m_earnMoney.ToString();
        GameObject.Find("MoneyCount").GetComponent<Animator>().SetTrigger("Scale");

        // Result 1 or 2 picks the final performance, as chosen in OnFailFallOnGround.
        m_Animator.SetInteger("Result", Result );
	}
	public void OnFailDropHammer(){
		if( m_IsSuccess )
			return;
		if( m_IsAlreadyDropHammer )
			return;
		// Past stage 3, a fail skips the falling hammer and goes straight to waiting and score
		// hand-off.
		if( CSGameManager.s_StageCount > 3 ){
			FinalStageFail();
			return;
		}
		// The fail hammer spawns 3 units above the character, points up, and is pushed downward
		// with a force of 35.
		m_FailHammer = CSDataCenterScript.Instance.LoadAndInstantiatePrefab( "KiraraFailBall" );
		m_FailHammer.transform.position = transform.position + Vector3.up * 3;
		m_FailHammer.transform.forward = Vector3.up;
		m_FailHammer.rigidbody.AddForce( Vector3.down * 35 );
		m_IsAlreadyDropHammer = true;
	}
	/// <summary>
	/// Same drop as OnFailDropHammer, but it ignores m_IsSuccess and requires a stage count of at
	/// least 3.
	/// </summary>
	public void OnFinalStageFailDropHammer(){
		if( m_IsAlreadyDropHammer )
			return;
		if( CSGameManager.s_StageCount < 3 )
			return;
		m_FailHammer = CSDataCenterScript.Instance.LoadAndInstantiatePrefab( "KiraraFailBall" );
		m_FailHammer.transform.position = transform.position + Vector3.up * 3;
		m_FailHammer.transform.forward = Vector3.up;
		m_FailHammer.rigidbody.AddForce( Vector3.down * 35 );
		m_IsAlreadyDropHammer = true;
	}

	/// <summary>
	/// Advances CSFingerMove, turns the character and waits, then hands off whatever m_Score
	/// currently holds.
	/// </summary>
	private void FinalStageFail(){
		CSFingerMove.Instance.ChangeMoudleStep();
		OnWaitResult();
		OnGoToCalculate();
	}

	public void OnFailFallOnGround(){
		if( CSGameManager.s_StageCount > 3 ){
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.HAMMER_HITGROUND);
			// Total scores of 0 to 100 give result 1, and above 100 up to 200 give result 2.
			// Exactly 100 falls into the first band. Scores outside 0 to 200 play only the
			// ground-hit sound.
			if( CSRewardPanel.Instance.m_TotalScore >= 0 && CSRewardPanel.Instance.m_TotalScore <= 100){
				CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL1_AHHAAA);
				OnResultPerformance( 1 );
			}else if(CSRewardPanel.Instance.m_TotalScore >= 100 && CSRewardPanel.Instance.m_TotalScore <= 200 ){
				CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.VOICE_FAIL2_EEE);
				OnResultPerformance( 2 );
			}

		}else{
			CSFingerMove.Instance.ChangeMoudleStep();
			// The integer Range excludes 0, so the result is -2 or -1.
			int l_Result = Random.Range(-2, 0);
			m_Animator.SetInteger("IsSuccess", l_Result);
			CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.HAMMER_HITGROUND);
		}
	}

	public void OnBallHitGround( Vector3 HitPos ){
		// Only a successful throw is scored here. Fails are handled by the fail-hammer methods.
		if( !m_IsSuccess )
			return;

		// The distance is measured from the spawn point, not from the character. For example, 10
		// units gives Round(95)/4 = 23.75. It is scored before OnGoToCalculate hands it on.
		float l_Distance = Vector3.Distance( m_BallCreatePoint, HitPos );

		m_Score = Mathf.Round( l_Distance * 9.5f ) / 4;

		// From stage 4 on, the landing ends the round at once. Earlier stages instead play the
		// success animation with value 2.
		if( CSGameManager.s_StageCount >= 4 ){
			OnWaitResult();
			OnGoToCalculate();
		}else{
			m_Animator.SetInteger("IsSuccess", 2);
		}
		CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.HAMMER_HITGROUND);
	}
	public void OnGoToCalculate(){
		// The guard makes CSFingerMove receive the score only once, even if both the landing and
		// fail paths arrive here.
		if( m_IsAlreadyCalculate )
			return;
		CSFingerMove.Instance.ChangeMoudleStep( m_Score );
		m_IsAlreadyCalculate = true;
	}
	/// <summary>
	/// Hides the held ball and the game UI. On success it launches a new hammer with force (X, 1,
	/// 1) × 10 × speed, so X 0.2 and speed 60 give (120, 600, 600). Speeds of 50 or more schedule
	/// the fly-by 0.25 s later, unless one is already pending.
	/// </summary>
	public void	OnThrowBall(){
		if( m_IsAlreadyThrowBall )
			return;
		m_Ball.SetActive( false );
		CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.HAMMER_THROW);
		OnPlayThrowBall();

		CSUIPanelControl.Instance.HideGameUIPlay();

		if( m_IsSuccess ){
			MakeHammer( m_BallCreatePoint );
			if( m_InstanceHammer ){
				m_InstanceHammer.rigidbody.AddForce( new Vector3( m_ThrowXAxis, 1, 1 ) * 10 * m_ThrowSpeed );
			}
			if( !IsInvoking("ShowHammerFly") ){
				if( m_ThrowSpeed >= 50 )
					Invoke("ShowHammerFly", 0.25f );
			}
		}
		m_IsAlreadyThrowBall = true;
	}
	private void MakeHammer( Vector3 HammerPoint ){
		// Only one thrown hammer exists at a time, because the previous one is destroyed first.
		if( m_InstanceHammer )
			Destroy( m_InstanceHammer );
		m_InstanceHammer = CSDataCenterScript.Instance.LoadAndInstantiatePrefab( "KiraraThrowball" );
		// Set while the hammer has no parent, so HammerPoint acts as a world position. Parenting
		// afterwards keeps that world pose.
		m_InstanceHammer.transform.localPosition = HammerPoint;
		m_InstanceHammer.transform.rotation = Quaternion.identity;
		if( m_InstanceHammer )
			m_InstanceHammer.transform.parent = transform;
	}
	private void ShowHammerFly(){
		// Step 1 runs only once the screen has faded in, so the scene swap is hidden.
		CSFadeSystemScript.Instance.FadeIn( ShowHammerFlyStep1, 0.2f );
	}
	private void ShowHammerFlyStep1(){
		m_FlyHammer = CSDataCenterScript.Instance.LoadAndInstantiatePrefab( "KiraraFlyHammer" );
		m_FlyHammer.transform.position = new Vector3( 0, 0.3f, -2.7f );
		m_FlyHammer.transform.localEulerAngles = new Vector3( 45, 0, 0 );
		CSFlyHammerScript l_Script = m_FlyHammer.GetComponent<CSFlyHammerScript>();
		if( l_Script != null )
			l_Script.SetEffect( m_ThrowSpeed );

		CSGameManager.Instance.m_Background_FlyHammer.SetActive( true );
		CSGameManager.Instance.m_BackGround_Play.SetActive( false );
		CSGameManager.Instance.m_Ground_60d.SetActive( false );
		Vector3 l_Pos = transform.position;
		// Moves the character far off to the side instead of disabling it. ShowHammerFlyEndStep1
		// puts it back at x = 0.
		l_Pos.x = 1000;
		transform.position = l_Pos;

		CSFadeSystemScript.Instance.FadeOut( null, 0.2f );
		m_InstanceHammer.SetActive( false );

		Vector3 l_MidPoint = new Vector3( 0, 2.16f, -0.83f );
		Vector3 l_EndPoint = new Vector3( 0, 8.63f, 5.64f );
		// The three 0.5 s tweens run for 1.5 s in total: ease into the midpoint, hold there (the
		// second tween targets the same point), then ease out to the end point. ShowHammerFlyEnd
		// follows.
		Sequence l_EffSequence = new Sequence( new SequenceParms().Loops( 1, LoopType.Incremental).OnComplete ( ShowHammerFlyEnd ) );
		l_EffSequence.Append( HOTween.To ( m_FlyHammer.transform, 0.5f, new TweenParms().Prop( "position", l_MidPoint ).Ease( EaseType.EaseInSine) ) );
		l_EffSequence.Append( HOTween.To ( m_FlyHammer.transform, 0.5f, new TweenParms().Prop( "position", l_MidPoint ).Ease( EaseType.Linear) ) );
		l_EffSequence.Append( HOTween.To ( m_FlyHammer.transform, 0.5f, new TweenParms().Prop( "position", l_EndPoint ).Ease( EaseType.EaseOutSine) ) );
		l_EffSequence.Play();
	}
	private void ShowHammerFlyEnd(){
		CSFadeSystemScript.Instance.FadeIn( ShowHammerFlyEndStep1, 0.2f );
	}
	private void ShowHammerFlyEndStep1(){
		CSGameManager.Instance.m_Background_FlyHammer.SetActive( false );
		CSGameManager.Instance.m_BackGround_Play.SetActive( true );
		CSGameManager.Instance.m_Ground_60d.SetActive( true );
		Vector3 l_Pos = transform.position;
		l_Pos.x = 0;
		transform.position = l_Pos;

		Destroy( m_FlyHammer );
		m_InstanceHammer.SetActive( true );

		CSFadeSystemScript.Instance.FadeOut( null, 0.2f );
	}

	public void OnSuccessResult1(){
        // Starts the periodic heart effects in Update, which keep going until m_ShowEffect
        // changes.
        m_ShowEffect = 1;
	}
	public void OnSuccessResult2(){
        m_ShowEffect = 2;
    }

	public void OnPlayRotateSound(){
		CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.HAMMER_ROTATE);
	}
	public void OnPlayJumpSound(){
		CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CUTE_JUMP, 0.5f);
		GameObject l_HeartJump = CSDataCenterScript.Instance.LoadAndInstantiatePrefab("JumpHeart");
		l_HeartJump.transform.position = 
			transform.position + new Vector3(0, 1.8f * Random.Range(1.1f, 0.95f), 0) + new Vector3(Random.Range(-0.2f, 0.2f), 0, 0);
		l_HeartJump.transform.parent = gameObject.transform;
	}
	public void OnPlayBeginRotate(){
	}
	public void OnPlayThrowBall(){
	}
	void OnDestroy(){
        // Removes the spawned thrown and fail hammers together with the character.
        if (m_InstanceHammer)
            Destroy(m_InstanceHammer);
        if (m_FailHammer)
            Destroy(m_FailHammer);
	}
}
