/*
 * Runs the title screen. On Start the title drops in and the start button grows, and the button's
 * collider stays off until that animation ends. FadeOut reverses this and, after the sequence plus
 * a 0.2 s delay, switches to the dressing module and destroys the menu. PlayerPrefs "Start" is 0
 * while the menu is up and 1 once it has faded out.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSStartMenu : MonoBehaviour
{
	public GameObject m_Title;

	public Texture m_Title_CN;
	public Texture m_Title_CNS;
	public Texture m_Title_EN;

	public GameObject Cateye;

	public GameObject m_StartButton;

	public GameObject m_BackGround;

	public UILabel m_StartText;

	protected static CSStartMenu instance;

	public static CSStartMenu Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		PlayerPrefs.SetInt("Start", 0);
		instance = this;
	}

	void Start()
	{


		Deploy();
		// Places the title above the screen at y=660 and disables the button so it cannot be
		// pressed during the intro.
		m_Title.transform.localPosition = new Vector3(0,660,0);
		m_StartButton.GetComponent<BoxCollider>().enabled = false;
	}

	public void FadeIn()
	{
		// The title slides to y=140 over 1 s. The button scale-up starts at 0.5 s, so both end
		// together at 1 s, and then OpenButtonCollider runs.
		Sequence mySequence = new Sequence(new SequenceParms().Loops(1, LoopType.Yoyo).OnComplete(OpenButtonCollider));
		mySequence.Append(HOTween.To(m_Title.transform, 1.0f, new TweenParms().Ease(EaseType.EaseInOutBack).Prop("localPosition", new Vector3(0,140,0))));
		mySequence.Insert(0.5f, HOTween.To(m_StartButton.transform, 0.5f, new TweenParms().Ease(EaseType.EaseOutBack).Prop("localScale", new Vector3(1,1,1))));
		mySequence.Play();
		GameObject.Find ("LocaliztionCanvas").GetComponent<RectTransform>().anchoredPosition = new Vector2(0f,6f);
	}

	public void OpenButtonCollider()
	{
		// Warning 0 enables the button (an unset key also reads as 0) and 1 keeps it off. Any
		// other value leaves it as Start set it, which is disabled.
		if(PlayerPrefs.GetInt("Warning") == 0)
		{
			BoxCollider boxCollider = m_StartButton.GetComponent<BoxCollider>();
			boxCollider.enabled = true;
		}
		else if(PlayerPrefs.GetInt("Warning") == 1)
		{
			BoxCollider boxCollider = m_StartButton.GetComponent<BoxCollider>();
			boxCollider.enabled = false;
		}
	}

	public void CloseButtonCollider()
	{
		BoxCollider boxCollider = m_StartButton.GetComponent<BoxCollider>();
		boxCollider.enabled = false;
	}

	public void Localize(int index)
	{
		UITexture title = m_Title.GetComponent<UITexture>();
		
		// Copies the localized uGUI StartText into the NGUI label; an index outside 0 to 2 still
		// copies the text but keeps the current title texture.
		m_StartText.text = GameObject.Find("StartText").GetComponent<UnityEngine.UI.Text>().text;
		switch(index)
		{
		case 0://CN
			
				Cateye.transform.localPosition = new Vector3(110f,-40f,0f);
			
			title.mainTexture = m_Title_CN;
			break;
		case 1://EN
			
				Cateye.transform.localPosition = new Vector3(110f,-40f,0f);
			
			title.mainTexture = m_Title_EN;
			break;
		case 2://CNS
			
				Cateye.transform.localPosition = new Vector3(101f,-42f,0f);
			
			title.mainTexture = m_Title_CNS;
			break;
		}
	}

	public void FadeOut()
	{
		// The button shrinks from 0 to 0.5 s and the title rises from 0.2 to 1.2 s. The background
		// then slides left from 1.2 to 1.7 s, before FadeOutFinish runs.
		Sequence mySequence = new Sequence(new SequenceParms().Loops(1, LoopType.Yoyo).OnComplete(FadeOutFinish));
		mySequence.Append(HOTween.To(m_StartButton.transform, 0.5f, new TweenParms().Ease(EaseType.EaseInBack).Prop("localScale", new Vector3(0,0,0))));
		mySequence.Insert(0.2f, HOTween.To(m_Title.transform, 1.0f, new TweenParms().Ease(EaseType.EaseInOutBack).Prop("localPosition", new Vector3(0,700,0))));
		mySequence.Insert(1.2f, HOTween.To(m_BackGround.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(-800,0,0))));
		mySequence.Play();
	}

	void FadeOutFinish()
	{
		// Invoked by name after 0.2 s, so the string must match the method.
		Invoke("ChangeToDressingModule", 0.2f);
		PlayerPrefs.SetInt("Start", 1);
	}

	public void ChangeToDressingModule()
	{
		CSModuleControlScript.Instance.ChangeModule(CSModuleControlScript.MODULE_INDEX.CHANGE_CLOTHES_MODULE);
		// Destroys the menu object right after requesting the module change.
		Destroy(this.gameObject);
	}

	public void ChangeToGameModule()
	{
		CSModuleControlScript.Instance.ChangeModule(CSModuleControlScript.MODULE_INDEX.GAME_MODULE);
		Destroy(this.gameObject);
	}

	void Deploy()
	{
		FadeIn();
	}
}
