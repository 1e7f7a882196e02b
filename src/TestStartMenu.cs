/*
 * Slides its object in from x = -1500 when it starts and back out on request, then destroys the
 * object. The static accessor returns the most recently awakened instance, so other code can call
 * FadeOut.
 */
using UnityEngine;
using Holoville.HOTween;

public class TestStartMenu : MonoBehaviour
{
	protected static TestStartMenu instance;
	
	#region -- Function --
	public static TestStartMenu Instance
	{
		get{ return instance;}
	}
	#endregion

	#region -- Unity -- 
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		Deploy();
	}
	#endregion

	/// <summary>
	/// StartMenu FadeIn
	/// </summary>
	public void FadeIn()
	{
		// Resets to the off-screen spot first, so each fade-in starts from the same place.
		transform.localPosition = new Vector3(-1500, 0, 0);
		CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(0, 0, -14), 0.75f, EaseType.EaseInOutQuad);
	}
	
	/// <summary>
	/// StartMenu FadeOut
	/// </summary>
	public void FadeOut()
	{
		CSCommonFunctionScript.LocalMoveTo(transform, new Vector3(-1500, 0, 0), 0.5f, EaseType.EaseInBack, FadeOutFinish);
	}
	private void FadeOutFinish()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// StartMenu Deploy
	/// </summary>
	private void Deploy()
	{
		transform.localPosition = new Vector3(-1500, 0, 0);
		
		FadeIn();
	}
}
