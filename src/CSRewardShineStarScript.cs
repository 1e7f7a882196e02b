/*
 * Reveals a reward star once. It hides itself at start, then plays a sound, pops the glow sprite
 * and shows the star midway through the animation.
 */
using UnityEngine;
using Holoville.HOTween;

public class CSRewardShineStarScript : MonoBehaviour {
	public UISprite m_StarShine;
	public UISprite m_Star;
	private float m_TotalScore;

	// Use this for initialization
	void Start () {
		// Reads entries 0 to 2, so m_StageInfo must hold at least three stages by the time Start
		// runs.
		m_TotalScore = CSGameManager.Instance.m_StageInfo[0].m_Score 
						+ CSGameManager.Instance.m_StageInfo[1].m_Score 
						+ CSGameManager.Instance.m_StageInfo[2].m_Score ;
		gameObject.SetActive( false );
		m_StarShine.transform.localScale = Vector3.zero;
		m_Star.gameObject.SetActive( false );		
	}

	public void ShineStar(  ){
		// activeSelf serves as the once-only flag, because Start left the object inactive.
		if( gameObject.activeSelf )
			return;
		gameObject.SetActive( true );
		CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.RESULT_SHOWSTAR);
		Sequence l_EffSequence = new Sequence( new SequenceParms().Loops( 1, LoopType.Incremental));
		// Scales the glow to 1.2 in 0.25 s, shows the star, then settles it back to 1 in another
		// 0.25 s.
		l_EffSequence.Append( HOTween.To ( m_StarShine.transform, 0.25f, new TweenParms().Prop( "localScale", new Vector3( 1.2f, 1.2f, 1.2f ) ).OnComplete( ShowStar ) ) );
		l_EffSequence.Append( HOTween.To ( m_StarShine.transform, 0.25f, new TweenParms().Prop( "localScale", Vector3.one) ) );
		l_EffSequence.Play();

	}
    private void ShowStar()
    {
		m_Star.gameObject.SetActive( true );
    }
}
