using UnityEngine;

// - 유저가 던지는 캐릭터를 게임에서 보이기 위해서 소스를 정리하고 제어한다.
// 인스펙터에서 편집할수 있도록 클래스를 활용하여 정리 한다.

public class CSAthlete : MonoBehaviour
{
	[System.Serializable]
	public class CSPlayer
	{
    // 선수별 육신과 피부와 관련된 물건들
		public GameObject m_Body;
		public GameObject m_Hair;
		public GameObject m_Face;
	}

	[System.Serializable]
	public class CSAthleteAnime
	{
		public string[] BasicAni;
		public string[] LoopAni;
		public string[] ClampForeverAni;
	}

	public CSAthlete.CSPlayer[] PlayerArray;
  // - 선수가 보이스 타입
  public GameObject[] AthleteUseVoice;

  // - 인스턴스 만들기
	protected GameObject AthleteInstance;									// - 선수를 인스턴스한 오브젝트
	protected GameObject AthleteVoiceInstance;							// - 선수의 목소리를 내주는 오브젝트
	protected GameObject m_AnimationDataKeeper;							// - 애니메이션 데이터를 복사 해둘 임시 객체
  protected Animation m_AnimationKeepData;								// - 임시 객체에 있는 애니매이션을 들고 있을 것
	protected Animation AthleteAnimation;										// - 선수가 실행시 사용할 객체

	private int AllAnimeNum;
	protected AnimationClip[] SetAnimetion;
  protected AnimationClip[] AthleteAnimeClip;
	
	// 외부에서 참조할 변수/함수 정리
  protected static CSAthlete instance;
		
  public GameObject switchAthlete
  {
		get
    {
			return AthleteInstance;
		}
	}
	
	public GameObject AthleteVoice
	{
		get
		{
			return AthleteVoiceInstance;
		}
	}

	void Awake ()
	{
        instance = this;
    }
    
    public static CSAthlete Instance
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
    
	void Start ()
	{
		LinkDummy ();
		// The athlete is parked off to the side at x 1000 before the first body is built.
		this.transform.localPosition = new Vector3 (1000, 0, 0);
		Athlete (0);
	}

	void Update () {
    
	}

	/// <summary>
    // 유저가 선택한 캐릭터를 복사하여 던지는 선수를 만들고
    // 목소리도 만들어 준다
    /// </summary>
    public void Athlete(int playerNum) {
		// Only negative indexes are rejected here; an index past the array still throws.
		if (playerNum < 0) {
			return;
		}

    if (this.PlayerArray[playerNum] == null) {
			return;
		}

    // The body is rebuilt before the clips are added and before LinkDummy reparents it.
    RebuildBody (playerNum);

    if (playerNum > 0) 
    {
      if (m_AnimationDataKeeper == null)
      {
        m_AnimationDataKeeper = Instantiate(this.PlayerArray[0].m_Body, Vector3.zero, Quaternion.identity) as GameObject;
        m_AnimationKeepData = m_AnimationDataKeeper.GetComponentInChildren<Animation>();
        m_AnimationDataKeeper.SetActive(false);
      }

      // Only non-zero players copy clips from the kept animation data into the athlete's
      // animation.
      foreach (AnimationState animeState in m_AnimationKeepData.animation) 
      {
		  	//애니메이션 클립이 짤릴경우 발생하는 오류로 레거시 상태라 무시되는 지금까지 문제는 없었음 리타입에서 좀 문제가 있어보임
        if (animeState == null) 
        {
          continue;
        }
            
        AthleteAnimation.AddClip (animeState.clip , animeState.name );
			}
		}
        
    LinkDummy ();
    CreateAthleteVoice(playerNum);
	}

	/// <summary>
	/// 에디터 에서만 실행 되는 함수 복사한 애니메이션으로 처리 차후 유료화 되었을때 및 출시 용도로 사용하면
	/// 에디터 에서는 모델 버젼 이 보이고 출시 용도 로는 DLL 버젼이 실행 됨 .
	/// </summary>
	public void AthleteInEditor (int playerNum) 
  {
		if (playerNum < 0) {
			return;
		}
    
    if (this.PlayerArray[playerNum] == null) {
      return;
		}

    RebuildBody (playerNum);
    
    if(playerNum > 0)
    {
			// A temporary copy of player 0's body supplies the clips and is destroyed right after.
			GameObject getBodyinAnimation = Instantiate(this.PlayerArray[0].m_Body, Vector3.zero, Quaternion.identity) as GameObject;
			//src.animation으로 받을경우 애니메이션 컴포넌트.애니메이션으로 받아서 받을수 없기때문에 Athlete가 붙은게 Resources애님에이션 폴더에 있으니 덮어씌워짐
			foreach(AnimationState animeState in getBodyinAnimation.GetComponentInChildren<Animation>())
			{
				//애니메이션 클립이 짤릴경우 발생하는 오류로 레거시 상태라 무시되는 지금까지 문제는 없었음 리타입에서 좀 문제가 있어보임
				if (animeState == null) 
				{
					continue;
				}
            
				AthleteAnimation.AddClip (animeState.clip , animeState.name );
			}
			
			DestroyImmediate(getBodyinAnimation);
		}
		
		LinkDummy ();
		CreateAthleteVoice (playerNum);
	}

	/// <summary>
	/// 선수의 목소리를 내 줌
	/// </summary>
	public void CreateAthleteVoice (int useIndex) {
		// A missing voice prefab leaves the current voice instance in place.
		if (this.AthleteUseVoice[useIndex] == null) {
			return;
		}
		
    if (AthleteVoiceInstance) {
			DestroyImmediate (AthleteVoiceInstance);
		}
		
    if (AthleteUseVoice[useIndex]) {
			AthleteVoiceInstance = Instantiate (this.AthleteUseVoice[useIndex], Vector2.zero, Quaternion.identity) as GameObject;
		}

		if (AthleteVoiceInstance != null) {
			AthleteVoiceInstance.transform.parent = this.transform;
			AthleteVoiceInstance.transform.localPosition = Vector3.zero;
			AthleteVoiceInstance.transform.localRotation = Quaternion.identity;
			AthleteVoiceInstance.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Puts the built body under this object at the local origin; scale is left as instantiated.
	/// </summary>
	private void LinkDummy () {
		if (AthleteInstance != null) {
			AthleteInstance.transform.parent = this.transform;
			AthleteInstance.transform.localPosition = Vector3.zero;
			AthleteInstance.transform.localRotation = Quaternion.identity;
		}
	}

  public void RebuildBody (int i) {
		if (AthleteInstance) {
			DestroyImmediate (AthleteInstance);
		}

		if (this.PlayerArray[i].m_Body) {
			AthleteInstance = Instantiate (this.PlayerArray[i].m_Body, Vector2.zero, Quaternion.identity) as GameObject;
			AthleteAnimation = AthleteInstance.GetComponentInChildren<Animation> ();
		}
  }
}
