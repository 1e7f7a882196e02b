/*
 * Spins RollSprite every frame until StopUpdate is called, faster as the energy slider rises.
 * Awake sets the static instance.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSRollAnimation : MonoBehaviour {

	protected static CSRollAnimation instance;
	public bool IsTurnRound = true;
	public GameObject RollSprite;

	public static CSRollAnimation Instance
	{
		get
		{
			if (instance == null)
				return null;
			
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	void Update()
    {
        if(IsTurnRound)
            Loop();
    }

	private void Loop()
	{
		UISlider slider = CSFingerMove.Instance.m_EngrySlider.GetComponent<UISlider> ();
		// Each frame the z turn is -300×dt minus 5×slider. For example, dt 0.02 and slider 0.5
		// give -6 - 2.5 = -8.5 degrees.
		RollSprite.transform.Rotate (new Vector3(0.0f, 0.0f, 1 * Time.deltaTime * -300.0f - 5.0f * slider.value));
    }

	public float ReturnAmount()
	{
        return transform.localEulerAngles.z;
	}

	public void StopUpdate()
	{
		IsTurnRound = false;
    }

	public void StartUpdate()
	{
        IsTurnRound = true;
	}
}
