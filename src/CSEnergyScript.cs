/*
 * While the game has begun, adds each frame's finger down and up values to the slider, clamps the
 * result to 0..1 and shows it as a percentage.
 */
using UnityEngine;

public class CSEnergyScript : MonoBehaviour
{

	public UILabel m_EnergyLabel;
	
	protected UISlider m_Slider;
	
	void Start()
	{
		m_Slider = gameObject.GetComponent<UISlider>();
	}
	
	void Update()
	{
		if(CSGameManager.Instance.m_GameIsBegin == true)
		{
			float newValue = CSFingerMove.Instance.m_DownValue + CSFingerMove.Instance.m_UpValue;
			float _oldValue = m_Slider.value;
			_oldValue = _oldValue + newValue;
			if(_oldValue < 0f)
			{
				m_Slider.value = 0f;
			}
			else if(_oldValue > 1f)
			{
				m_Slider.value = 1f;
			}
			else
			{
				m_Slider.value = _oldValue;
			}	
			
			// Floors the value, so 0.999 shows 99% and only a full slider shows 100%.
			m_EnergyLabel.text = Mathf.FloorToInt(m_Slider.value * 100).ToString() + "%";
		}
		

	}
}
