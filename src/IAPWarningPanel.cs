using UnityEngine;

/// <summary>
/// Notice shown instead of the coin store where billing is unsupported. Like the other panels it is
/// never deactivated, only moved on and off screen.
/// </summary>
public class IAPWarningPanel : MonoBehaviour
{
	public static IAPWarningPanel instance;

	void Awake()
	{
		instance = this;
	}

	public void Show()
	{
		GetComponent<RectTransform>().anchoredPosition = new Vector2(2, 5);
	}
}
