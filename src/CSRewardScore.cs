/*
 * Animates a score label. SetScore tweens a number toward the score, and Update writes that number
 * each frame while tweening. On completion the label shows the exact value and the reward panel is
 * asked for its buttons.
 */
using UnityEngine;
using Holoville.HOTween;

//score label
public class CSRewardScore : MonoBehaviour 
{
	/// <summary>
	/// Set by HOTween through its name string in SetScore, so the name must stay in step with that
	/// string.
	/// </summary>
	public float m_TweenUseText;

	bool m_IsTweening;

	float m_Score;

	public void SetScore(float score)
	{
		m_Score = score;
		Sequence mySequence = new Sequence(new SequenceParms().Loops(1, LoopType.Yoyo).OnComplete(Tweencomplete));

		mySequence.Append(HOTween.To(this, 1.2f, new TweenParms().Prop("m_TweenUseText", score)));
		if(CSPlayerControllerScript.Instance.m_IsSuccess)
		{
			// On success the label bounces up to 1.5x and then settles at 1.2x, which adds 0.6 s
			// before Tweencomplete runs.
			mySequence.Append(HOTween.To(this.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.5f,1.5f,1.5f)).Ease(EaseType.EaseOutBounce)));
			mySequence.Append(HOTween.To(this.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.2f,1.2f,1.2f)).Ease(EaseType.EaseOutBounce)));
		}
		mySequence.Play();
		m_IsTweening = true;
	}

	public void Tweencomplete()
	{
		if(CSRewardPanel.Instance)
		{
			CSRewardPanel.Instance.ShowRetryButton();
		}
		m_IsTweening = false;
		UILabel label = this.GetComponent<UILabel>();
		// Replaces the two-decimal tween text with the exact score.
		label.text = m_Score.ToString()+" m";
	}

	public void Update()
	{
		if(m_IsTweening)
		{
			UILabel label = this.GetComponent<UILabel>();
			label.text = m_TweenUseText.ToString("0.00")+" m";
		}
	}
}
