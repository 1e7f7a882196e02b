/*
 * Base for game modules whose lifecycle hooks do nothing until overridden. The static event raised
 * in OnDestroy lets one subscriber hear about every module's destruction.
 */
using UnityEngine;

public class CSModuleBaseScript : MonoBehaviour 
{
	protected int m_ModuleID;
	public int ModuleID
	{
		get
		{
			return m_ModuleID;
		}
	}

    public delegate void OnDestroyDelegate(CSModuleBaseScript module);
    public static event OnDestroyDelegate m_OnDestroyDelegate;

    void OnDestroy()
    {
        if (m_OnDestroyDelegate != null)
        {
            m_OnDestroyDelegate(this);
        }
    }

	public virtual void Initial()
	{
		
	}

	public virtual void Destroy()
	{
		
	}

	public virtual void DoFirstRun()
	{
		
	}

	public virtual void DoLastRun()
	{
		
	}
	
	public virtual void DoRun()
	{
		
	}
	
	public virtual void Mapping()
	{
		
	}
}
