/*
 * Creates gameplay and reward UI panels by cloning prefabs under AnchorRoot, and keeps one handle
 * per kind so the matching Hide call can destroy that clone.
 */
using UnityEngine;

public class CSUIPanelControl : MonoBehaviour 
{
	public GameObject AnchorRoot;

	public GameObject GamePlayUI;
	public GameObject RewardUI;


	private GameObject GamePlayUInstance;
	private GameObject RewardUInstance;


	protected static CSUIPanelControl instance;
	public static CSUIPanelControl Instance
	{
		get
		{
			return instance;
		}
	}
	// Use this for initialization
	void Awake()
	{
		instance = this;
		AnchorRoot.transform.localPosition = Vector3.zero;
	}
	void Start () 
	{
		instance = this;
		AnchorRoot.transform.localPosition = Vector3.zero;
	}
	


	public void ShowGameUIPlay()
	{
		ShowPanel(GamePlayUI, 1);
	}

	public void HideGameUIPlay()
	{
		HidePanel(GamePlayUInstance);
	}


	public void ShowRewardUI()
	{
		ShowPanel(RewardUI, 2);
	}
	
	public void HideRewardUI()
	{
		HidePanel(RewardUInstance);
	}
	
	/// <summary>
	/// Scene 1 stores the clone as the gameplay panel and 2 as the reward panel. Showing again
	/// overwrites the handle, so Hide destroys only the latest clone. Without an AnchorRoot nothing
	/// is created and the handle stays unchanged.
	/// </summary>
	void ShowPanel(GameObject objUI, int scene)
	{
		if(AnchorRoot == null)
		{
			return;
		}
		GameObject objClone = Instantiate (objUI) as GameObject;
		if(objClone != null)
		{
			objClone.transform.parent = AnchorRoot.transform;
			// Each clone sits 50 units forward of the anchor at unit scale.
			objClone.transform.localPosition = Vector3.forward*50;
			objClone.transform.localScale = Vector3.one;
		}
		switch(scene)
		{
		case 1:
			GamePlayUInstance = objClone;	
			break;
		case 2:
			RewardUInstance = objClone;	
			break;
		}
	}
	
	void HidePanel(GameObject objInstance)
	{
		// Hiding with no stored panel does nothing; after Destroy a full garbage collection is
		// forced.
		if(objInstance == null)
		{
			return;
		}
		Destroy(objInstance);
        System.GC.Collect();

	}


	
	
}
