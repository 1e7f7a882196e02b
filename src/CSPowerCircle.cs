/*
 * Mirrors finger hover on this circle into CSFingerMove's flag, ignoring hover events until the
 * game has begun.
 */
using UnityEngine;

public class CSPowerCircle : MonoBehaviour
{
	void OnFingerHover (FingerHoverEvent e)
	{
		if (!CSGameManager.Instance.m_GameIsBegin) {
			return;
		}

		Debug.Log (e.Phase);

		if (e.Phase == FingerHoverPhase.Enter) {
			CSFingerMove.Instance.m_IsFingerHoverCircle = true;
		} else {
			CSFingerMove.Instance.m_IsFingerHoverCircle = false;
		}
	}
}
