using UnityEngine;

public class CSBackgorundControl : MonoBehaviour
{
	public UITexture m_FeildBackground;											// - 필드 보여줄 배경
	public UITexture m_RewardBackground;											// - 정산 보여줄 배경

	public UISprite GameScreen;

	private UIAtlas[] BackAtlas;														// - 그라운드 아틀라스 불러오기

	private GameObject Ground60;														// - 낙하존 오브젝트 꺼두기(180도 회전때문에 씀)

	protected static CSBackgorundControl instance;							// - 싱글톤 인스턴스 만들기(외부에서 사용)

	
	public static CSBackgorundControl Instance
	{
		get
		{
			return instance;
		}
	}

	#region void Awake..etc
	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		BackSetting ();
	}
	#endregion
	/// <summary>
	/// 게임 시작시 세팅 .
	/// </summary>
	public void BackSetting ()
	{
		// Ground60 is looked up once, while it is still active, and hidden until play starts.
		if (!Ground60) {
			Ground60 = GameObject.FindGameObjectWithTag ("Ground60");
		}

		if (Ground60) {
			Ground60.SetActive (false);
		}

		m_FeildBackground.gameObject.SetActive (true);
		m_RewardBackground.gameObject.SetActive (false);
	}

	// - 보상 으로 넘어간다
	public void GoToReward () {
		m_FeildBackground.gameObject.SetActive (false);
		m_RewardBackground.gameObject.SetActive (true);
	}

	// - 게임 팔레이 시작 시 할일
	public void GoToGamePlay () {
		// Without a Ground60 found by BackSetting only the backgrounds switch.
		if (Ground60) {
			Ground60.SetActive (true);
		}
		m_FeildBackground.gameObject.SetActive (true);
		m_RewardBackground.gameObject.SetActive (false);
	}
}
