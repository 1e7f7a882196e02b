/*
 * Keeps the high score in static HiScore, saved under the "HiScore" PlayerPrefs key.
 */
using UnityEngine;

public class CSSaveData : MonoBehaviour
{
  public static float HiScore;

  void Start()
  {
    LoadHiScore();
  }

  public static void SaveHiScore()
  {
    PlayerPrefs.SetFloat("HiScore", HiScore);
  }

  public static void LoadHiScore()
  {
    // When no value is saved, HiScore keeps its current value.
    HiScore = PlayerPrefs.GetFloat ("HiScore", HiScore);
  }
}
