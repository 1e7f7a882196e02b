using UnityEngine;

/// <summary>
/// 玩家存档 模組
/// </summary>
public class CSPlayerDataScript : MonoBehaviour
{
    /// <summary>
    /// 保存最高分
    /// </summary>
    public static void SaveHiScore(float _Score)
    {
        // Overwrites without comparing. Check LoadHiScore first to keep the best score.
        PlayerPrefs.SetFloat("HiScore", _Score);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 讀取最高分
    /// </summary>
    public static float LoadHiScore()
    {
        // Returns 0 when nothing has been saved.
        return PlayerPrefs.GetFloat("HiScore");
    }
}
