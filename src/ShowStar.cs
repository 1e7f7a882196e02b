/*
 * Shows up to three result stars and a star effect, and cheers once per score band. OpenStar sums
 * the first three stage scores to pick the band; CloseStar hides everything and re-arms the cheer
 * flags.
 */
using UnityEngine;

public class ShowStar : MonoBehaviour
{
    public GameObject[] Star;
    public GameObject StarEffect;

    private float m_TotalScore;
    private bool YEAH_1 = true;
    private bool YEAH_2 = true;
        
    public void OpenStar(int i)
    {
        m_TotalScore = CSGameManager.Instance.m_StageInfo[0].m_Score + CSGameManager.Instance.m_StageInfo[1].m_Score + CSGameManager.Instance.m_StageInfo[2].m_Score;

        // A star that is already visible returns before any sound, so repeated calls do not replay
        // the cheer.
        if (Star[i].activeSelf)
        {
            return;
        }
  
        // Example: a total of 250 cheers through YEAH_1, 300 through YEAH_2, while 200 or less, or
        // more than 380, gives no cheer.
        if (m_TotalScore > 200 && m_TotalScore <= 290 && YEAH_1)
        {
            CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.RESULT_YEAH);
            YEAH_1 = false;
        }
        else if (m_TotalScore > 290 && m_TotalScore <= 380 && YEAH_2)
        {
            CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.RESULT_YEAH);
            YEAH_2 = false;
        }

        Star[i].SetActive(true);
    }

    public void StarEffects()
    {
        // The sound plays only on the call that turns the effect on.
        if (StarEffect.activeSelf)
        {
            return;
        }

        StarEffect.SetActive(true);
        CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.THREESTAR);
    }

    public void CloseStar()
    {
        Star[0].SetActive(false);
        Star[1].SetActive(false);
        Star[2].SetActive(false);
        StarEffect.SetActive(false);
        // The flags are reset with the stars, so the cheer plays once for each result.
        YEAH_1 = true;
        YEAH_2 = true;
    }
}
