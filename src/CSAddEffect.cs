using UnityEngine;

/// <summary>
/// 점수판 , 보상 , 미니게임 , 축하 이펙트 추가하는 클래스 게임 내 전반적인 이펙트 관리.
/// 기능별로 이펙트 함수 나눠두기 .
/// 인스펙터 에서 생성한 이펙트를 등록해 쓰기 편하게 만 하자 .
/// </summary>
public class CSAddEffect : MonoBehaviour
{
  public GameObject[] EffectObjs;

	protected static CSAddEffect instance;
	
	/// <summary>
	/// Four local offsets for the four reward effects, as corners around this object.
	/// </summary>
	private Vector3 point_0 = new Vector3 (- 0.3f, 0, 0);
	private Vector3 point_1 = new Vector3 (0.5f, 0.3f, 0);
	private Vector3 point_2 = new Vector3 (0.5f,2.0f, 0);
	private Vector3 point_3 = new Vector3 (- 0.3f, 1.8f, 0);
  
	public static CSAddEffect Instance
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

	// Use this for initialization
	void Start ()
	{
	}

	void Update () {
	}

	/// <summary>
	/// 보상 이 있을 때 나타나는 이펙트 넷
	/// </summary>
	public void CloneforReward ()
	{
		AddEffect (point_0, "Rewffect1");
		AddEffect (point_1, "Rewffect2");
		AddEffect (point_2, "Rewffect3");
		AddEffect (point_3, "Rewffect4");
	}

	/// <summary>
	/// 보상 이펙트 넷을 지워준다
	/// </summary>
	public void DesEffect () {
		// Finds effects by the names CloneforReward gives them, so those names must match.
		for (int i = 0; i < 4; i++) {
			GameObject destroyObj = GameObject.Find ("Rewffect" + (i + 1).ToString ());
			Destroy (destroyObj);
		}
	}
	
	/// <summary>
	/// 스트링으로 들어온 오브젝트 이름을 지운다
	/// </summary>
	public void DesEffect (string objName) {
		GameObject destroyObj = GameObject.Find (objName);
		Destroy (destroyObj);
	}

	/// <summary>
	/// 게임 안에 필요한 이펙트를 적당한 위치에 추가해 주는 클래스 (이펙트 리소를 저장 하고 불러옴)
	/// </summary>
	private void AddEffect (Vector3 position, string effectName)
	{
		// Every effect uses the first prefab; EffectObjs must have at least one entry.
		GameObject effect = Instantiate(EffectObjs[0]) as GameObject;
		
		if (effect != null ) {
			effect.name = effectName;
			effect.transform.parent = this.transform;
			effect.transform.localPosition = position;
			effect.transform.localRotation = Quaternion.identity;
            
			// The tag must exist in the project's tag list or the assignment throws.
			effect.tag = "RewardEffect";
		}
	}
}
