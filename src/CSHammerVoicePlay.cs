/*
 * Plays hammer sounds through one AudioSource added to this object, reached through static
 * wrappers that forward to the first instance to run Awake. The wrappers play a clip by index,
 * stop it, set looping, and report whether it is playing and how far it has got. They all use the
 * one AudioSource, so a new sound replaces the one playing.
 */
using UnityEngine;

public class CSHammerVoicePlay : MonoBehaviour
{
  #region 주요 소리 정리

  public static CSHammerVoicePlay ThisHammerEvent;					// Instance

	/// <summary>
	/// Entries are numbered implicitly from 0 to 8 in declaration order.
	/// </summary>
	public enum HAMMER_SOUND
	{
		HAMMER_ROTATE = 0,
		ROTATE_01,
		ROTATE_01_UP,
		ROTATE_02,
		ROTATE_02_UP,
		ROTATE_03,
		ROTATE_03_UP,
		HAMMER_FLIGHT,
		HAMMER_LANDING
	}

  public AudioClip[] HammerSoundList;
  protected AudioSource HammerAudio;                  // Container touch sound
  protected GameObject HammerAudioObj;
  #endregion

  void Awake()
  {
    // A later copy returns here before adding an AudioSource, so only the first copy holds the
    // static reference.
    if (ThisHammerEvent != null)
    {
      return;
    }

    CheckAudioObj ();
    if (ThisHammerEvent == null)
    {
      ThisHammerEvent = this;
    }
  }

  /// <summary>
  /// 사운드 기능 정의 Audio Source / Object
  /// </summary>
  private void CheckAudioObj ()
  {
    HammerAudioObj = this.gameObject;
    // Looping and play-on-awake are off. ignoreListenerVolume keeps AudioListener.volume from
    // scaling these sounds.
    HammerAudio = HammerAudioObj.AddComponent<AudioSource>();
    HammerAudio.loop = false;
    HammerAudio.playOnAwake = false;
    HammerAudio.ignoreListenerVolume = true;
  }
  #region "< 외부에서 참조할 변수 및 함수 >"

    /// <summary>
    /// 외부에서 사운드 호출시 index 만 넘기면됨
    /// </summary>
    /// <param name="index">Index for play sound</param>

    public static void PlaySound(int index)
    {
      // None of the wrappers checks ThisHammerEvent, so an instance must have run Awake before any
      // of them is called.
      ThisHammerEvent.PlaySoundByIndex(index);
    }

    public static void StopSound()
    {
      ThisHammerEvent.StopHammerAudio();
    }

	/// <summary>
	/// The loop setting stays on the shared source and applies to every later PlaySound until it is
	/// changed again.
	/// </summary>
	public static void SetLoop (bool loop) 
	{
		ThisHammerEvent.HammerAudioLoop (loop);
	}

	public static bool CheckPlaying ()
	{
		return ThisHammerEvent.IsAudioPlaying();
	}

	public static float CheckTime ()
	{
		return ThisHammerEvent.WhatPlayingTime ();
	}
  #endregion

  #region 내부적으로 사용될 변수 및 함수
  /// <summary>
  /// index 를 참조하여 사운드를 플레이 한다
  /// </summary>
  /// <param name="index">Index for play sound</param>

  protected void PlaySoundByIndex(int index)
  {
    if (HammerSoundList == null)
    {
      return;
    }

    // A null list or an index outside the list plays nothing and leaves the current clip running.
    if (index < 0 || index >= HammerSoundList.Length)
    {
      return;
    }

    // Assigning the clip and calling Play cuts off any sound still playing and starts the new clip
    // from its beginning.
    HammerAudio.clip = HammerSoundList[index];
    HammerAudio.Play();
  }

	protected void HammerAudioLoop (bool loop) 
	{
		HammerAudio.loop = loop;
	}

	protected bool IsAudioPlaying ()
	{
		return HammerAudio.isPlaying;
	}

	protected float WhatPlayingTime ()
	{
		return HammerAudio.time;
	}

	protected void StopHammerAudio()
	{
		HammerAudio.Stop();
	}
  #endregion
}
