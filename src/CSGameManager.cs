/*
 * Scene-wide singleton that holds references to the player, cameras, backgrounds and UI, along
 * with shared state such as whether play has begun, the stage counter and loaded model assets.
 * Awake publishes the instance, so Instance is only usable after this object wakes. Start sets a
 * first-play flag, restores the current character from PlayerPrefs or defaults it, can reset the
 * high score, and fills three stage records. CreateKirara spawns the chosen character once and
 * resets the ground and hit trigger, and LoadModel loads four Resources folders.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSGameManager : MonoBehaviour
{
	protected static CSGameManager s_Instance = null;
	public static CSGameManager Instance
	{
		get { return s_Instance; }
	}
	
	public GameObject m_CopyRightLabel;
	
	public bool m_GameIsBegin;
    [HideInInspector]
    public bool UIFingerMove;
    public UIAnchor m_UIAnchor;
	
	public GameObject m_PlayerObj;
	public GameObject m_PlayerCam;
	public GameObject m_BackGroundCam;
	public GameObject m_UICam;
	public GameObject m_FingerEffectObject;
	public GameObject m_Ground_60d;
	public GameObject m_BallHitTrigger;
	public string choose_character;
	public GameObject m_BackGround_Win;
	public GameObject m_BackGround_Play;
    public GameObject m_Background_FlyHammer;
    public GameObject MenuUi;
    public bool m_IsResetScore;
	
	public static int s_StageCount = 0;
	
	void Awake()
	{
		// If two managers exist, the one that wakes later replaces the reference.
		s_Instance = this;
	}
	
	public void CreateKirara()
	{
		// Spawns the player only once; later calls skip creation but still reset the ground and
		// trigger.
		if(m_PlayerObj == null)
		{
			GameObject thePlayer = CSDataCenterScript.Instance.LoadAndInstantiatePrefab(choose_character);
            thePlayer.transform.position = new Vector3(0,0.2f,-1.1f);
            thePlayer.transform.rotation = Quaternion.identity;
            // Overrides the identity rotation set just before it, turning the player 180 degrees
            // around y.
            thePlayer.transform.localEulerAngles = new Vector3(0, 180, 0);
            m_PlayerObj = thePlayer;
        }
        // A zero x scale flattens the ground object until something scales it back up.
        m_Ground_60d.transform.localScale = new Vector3(0f, 145f, 1f);
        m_BallHitTrigger.SetActive(false);
    }
	
	// Use this for initialization
	void Start()
	{
        PlayerPrefs.SetInt("FirstTimePlay", 1);

        UIFingerMove = false;
        if (PlayerPrefs.HasKey("Current_Charactor") == true)
        {
            // A stored choice wins; otherwise Merina is used and saved, so the key exists from
            // then on.
            Current_Charactor = PlayerPrefs.GetString("Current_Charactor");
        }
        else
        {
            Current_Charactor = "Merina";
            PlayerPrefs.SetString("Current_Charactor", "Merina");
        }
		m_CopyRightLabel.SetActive(true);
		
		if(m_IsResetScore == true)
		{
			CSPlayerDataScript.SaveHiScore(0f);
		}
		
		// Replaces the initial array with three new records so that no slot is null.
		m_StageInfo = new StageInfo[3];
		
		for(int i = 0 ; i < m_StageInfo.Length ; i++)
		{
			m_StageInfo[i] = new StageInfo();
		}
	}
	
	//======================================
	//		End Game Status
	//======================================
	
	public static void AddStageCount()
	{
		// The counter cycles 1, 2, 3: at 3 it resets to 0 and clears the record panel, and the
		// increment then makes it 1.
		if(s_StageCount >= 3)
		{
			s_StageCount = 0;
			CSRecordPanelScript.Instance.ResetAll();
		}
		s_StageCount++;
	}
	
	[System.Serializable]
	public class StageInfo
	{
		public bool m_IsSuccess;
		public float m_Score;
	}
	public StageInfo[] m_StageInfo = new StageInfo[3];
	

    [HideInInspector]
    public float[] ColorRGB = new float[] { 255, 255, 255 };
    [HideInInspector]
    public int Localize;

    public float[] Charactor_Size = new float[4];




    public void LoadModel()
    {
        // Each call reloads every asset in the folder, including assets loaded before.
        m_hair = Resources.LoadAll("001_Hair", typeof(GameObject));
        m_clothes = Resources.LoadAll("004_Body", typeof(GameObject));
        m_face = Resources.LoadAll("03_Face", typeof(GameObject));

        Hats_Model = Resources.LoadAll("002_Hat", typeof(GameObject));
    }
    [HideInInspector]
    public Object[] m_hair;

    [HideInInspector]
    public Object[] m_clothes;

    [HideInInspector]
    public Object[] m_face;

    [HideInInspector]
    public Object[] Hats_Model;

    [HideInInspector]
    public string Current_Charactor;

    [HideInInspector]
    public int CharactorButtonIndex;
}
