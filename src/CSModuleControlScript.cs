/*
 * Keeps a static reference to itself and builds six module components as its children in Awake.
 * From Start on, it calls DoRun on the current module each frame, beginning with the logo module.
 * Modules report their own destruction through a static delegate, which clears the matching array
 * slot and the current reference so Update stops running that module.
 */
using UnityEngine;

/// <summary>
/// Creates the six modules, each on a child object of its own, and runs the current one: a change
/// ends the current module with DoLastRun and begins the next with DoFirstRun.
/// </summary>
public class CSModuleControlScript : MonoBehaviour
{
	public enum MODULE_INDEX
	{
		LOGO_MODULE = 0,
		MENU_MODULE,
		CHANGE_CLOTHES_MODULE,
		GAME_MODULE,
		GAME_WIN_MODULE,
		GAME_FAIL_MODULE
	};

	protected static CSModuleControlScript s_Instance;
	public static CSModuleControlScript Instance
	{
		get { return s_Instance; }
	}

	private CSModuleBaseScript[] m_Modules;
	private CSModuleBaseScript m_CurrentModule;

	void Awake()
	{
		s_Instance = this;
		CSModuleBaseScript.m_OnDestroyDelegate += OnModuleDestroy;
		m_Modules = new CSModuleBaseScript[]
		{
			CreateModule<CSLogoModuleScript>(),
			CreateModule<CSMainMenuModuleScript>(),
			CreateModule<CSChangeClothesModule>(),
			CreateModule<CSGameModuleScript>(),
			CreateModule<CSGameWinModuleScript>(),
			CreateModule<CSGameFailModuleScript>()
		};
	}

	/// <summary>
	/// Each module gets a new GameObject named after its type and parented here, so Unity destroys
	/// it along with this controller.
	/// </summary>
	T CreateModule<T>() where T : CSModuleBaseScript
	{
		GameObject module = new GameObject(typeof(T).Name);
		module.transform.parent = transform;
		return module.AddComponent<T>();
	}

	void Start()
	{
		ChangeModule(MODULE_INDEX.LOGO_MODULE);
	}

	void Update()
	{
		if(m_CurrentModule != null)
		{
			m_CurrentModule.DoRun();
		}
	}

	void OnDestroy()
	{
		CSModuleBaseScript.m_OnDestroyDelegate -= OnModuleDestroy;
	}

	void OnModuleDestroy(CSModuleBaseScript module)
	{
		for(int i = 0 ; i < m_Modules.Length ; i++)
		{
			if(m_Modules[i] == module)
			{
				m_Modules[i] = null;
			}
		}
		if(m_CurrentModule == module)
		{
			m_CurrentModule = null;
		}
	}

	public void ChangeModule(MODULE_INDEX index)
	{
		ChangeModule((int)index);
	}

	/// <summary>
	/// Modules are matched by their ModuleID, not by array position. If no module reports the id,
	/// there is no current module afterwards, and the old module has already had DoLastRun.
	/// </summary>
	public void ChangeModule(int id)
	{
		if(m_CurrentModule != null)
		{
			m_CurrentModule.DoLastRun();
		}
		m_CurrentModule = null;
		foreach(CSModuleBaseScript module in m_Modules)
		{
			if(module != null && module.ModuleID == id)
			{
				m_CurrentModule = module;
				break;
			}
		}
		if(m_CurrentModule != null)
		{
			m_CurrentModule.DoFirstRun();
		}
	}
}
