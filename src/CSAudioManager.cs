/*
 * Plays background music and pooled sound effects through static methods that all route to one
 * manager instance. The first manager's Awake builds two looping music sources, used in turn for
 * one-second cross-fades driven by Update, and a fixed pool of child AudioSources for effects.
 * Each PlaySound overload takes the first free pool slot, marks it busy, starts its clip and
 * starts a coroutine that frees the slot after the clip's length. Static flags switch music and
 * effects on and off, and AudioListener.volume works as the effects volume because the music
 * sources ignore it. CSAudioManagerVoices repeats the effect pool with its own statics, so it
 * keeps separate slots and a separate sound switch.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;

/// <summary>
/// Binds one pooled AudioSource to the transform that places it; m_IsUse is the busy flag that
/// GetUnusedAudioObject reads and the play, close, clear and enable code writes.
/// </summary>
[System.Serializable]
public class AudioObject
{
    public AudioSource m_Source;
    public bool m_IsUse;
    public Transform m_ThisT;

	public AudioObject(AudioSource src, Transform t)
	{
		m_Source = src;
		m_ThisT = t;
	}
}

public class CSAudioManager : MonoBehaviour
{
    /// <summary>
    /// Each value is cast to int and used as an index into m_SoundList, so that array must hold its
    /// clips in this same order, starting with CLICK_START at 0.
    /// </summary>
    public enum AUDIO_INDEX
    {
        CLICK_START = 0,
        CLICK_DENIED,
        HAMMER_ROTATE,
        HAMMER_THROW,
        HAMMER_HITGROUND,
        CROWED_CHEER,
        CACULATE_SCORE,
        WHISTLE,
        CUTE_JUMP,
        RESULT_SUCCESS,
        RESULT_SUCCESS_HIGHSCORE,
        RESULT_SHOWSTAR,

        VOICE_START,
        VOICE_PICK_HMM,
        VOICE_THROW_YAH,
        VOICE_WAITRESULT_DOUYO,
        VOICE_SUCCESS1_HONTONI,
        VOICE_SUCCESS2_YATTA,
        VOICE_SUCCESS_HIGHSCORE,
        VOICE_FAIL1_AHHAAA,
        VOICE_FAIL2_EEE,
        CLICK_BUTTON,
        THREESTAR,
        BOOOOOOO,
        RESULT_YEAH,
        RESULT_WIN,
        VOICE_SUCCESS3_YATTA,
        CoinSound,
        MUSIC_PLAY = 3,
    };

	/// <summary>
	/// Assigned by every Awake before the duplicate check, so Instance names the most recently
	/// awakened manager, while the static methods work through m_AudioManager, which keeps the
	/// first.
	/// </summary>
	protected static CSAudioManager s_Instance;

	public static CSAudioManager Instance
	{
		get { return s_Instance; }
	}

	public static CSAudioManager m_AudioManager;
	protected static AudioListener m_Listener;
	/// <summary>
	/// Static, so one pool serves every caller; the first manager's Awake builds it, and its length
	/// is m_SoundTotalCount as read at that moment.
	/// </summary>
	protected static AudioObject[] m_AudioObject;
	protected static Transform m_Cam;

	public AudioClip[] m_MusicList;
	public AudioClip[] m_SoundList;
    protected AudioSource m_MusicSource1;
    protected AudioSource m_MusicSource2;
    /// <summary>
    /// Always one of the two music sources: the one heard at m_MusicVolume, while the other is idle
    /// or fading in during a cross-fade.
    /// </summary>
    protected AudioSource m_CurrentMusicSource;
	public float m_MinFallOffRange = 30f;
	public int m_SoundTotalCount = 20;

	public float m_MusicVolume = 0.3f;
	public float m_SoundVolume = 0.8f;

	protected GameObject m_ThisObj;
	protected static bool m_EnableMusic = true;
	protected static bool m_EnableSound = true;
	protected int m_CurrentMusicIndex = -1;
	/// <summary>
	/// m_IsFade stays true from a fading PlayMusic2 call until Update completes the swap; m_Timer
	/// holds the Time.time at which that fade began, and DURATION is its length in seconds.
	/// </summary>
	protected float m_Timer;
	protected bool m_IsFade;
	const float DURATION = 1;

	public static bool IsMusic
	{
		get { return m_EnableMusic; }
	}

    public static bool IsSound
    {
        get { return m_EnableSound; }
    }

    void Awake ()
	{
		s_Instance = this;

        // A later manager stops here, so it builds no sources, and the static pool and the music
        // sources remain those of the first manager.
        if(m_AudioManager != null)
            return;

		m_ThisObj = gameObject;
		// A main camera must exist when this runs, since its transform is read at once;
		// SoundRoutine2D later copies this transform's position.
		m_Cam = Camera.main.transform;

        // 背景音乐初始化。

        m_MusicSource1 = m_ThisObj.AddComponent<AudioSource>();
        m_MusicSource1.loop = true;
        m_MusicSource1.playOnAwake = false;
        m_MusicSource1.volume = m_MusicVolume;
        m_MusicSource1.ignoreListenerVolume = true; // 忽略音量大小控制，避免声音声效被关闭背景音乐会被影响。

        m_MusicSource2 = m_ThisObj.AddComponent<AudioSource>();
        m_MusicSource2.loop = true;
        m_MusicSource2.playOnAwake = false;
        m_MusicSource2.volume = m_MusicVolume;
        m_MusicSource2.ignoreListenerVolume = true;

        m_CurrentMusicSource = m_MusicSource1;

        // 音效初始化。

		m_AudioObject = new AudioObject[m_SoundTotalCount];

		// Each slot is its own child GameObject, so a sound can be moved to a world position
		// without moving the music sources that sit on this object.
		for(int iLoop=0; iLoop < m_SoundTotalCount; iLoop++)
		{
			GameObject playObj = new GameObject();
			playObj.name = "AudioSource"+iLoop;
			AudioSource audioSrc = playObj.AddComponent<AudioSource>();
			audioSrc.playOnAwake = false;
			audioSrc.loop = false;
			// minDistance is the distance within which a 3D source plays at full volume; beyond it
			// the source's rolloff lowers the level.
			audioSrc.minDistance = m_MinFallOffRange;
			Transform t = playObj.transform;
			t.parent = m_ThisObj.transform;
			
			m_AudioObject[iLoop] = new AudioObject(audioSrc, t);
		}

        // Pooled effects are also given m_SoundVolume as their own volume, so with the defaults an
        // effect is heard at 0.8 × 0.8 = 0.64 of full level.
        AudioListener.volume = m_SoundVolume; // 全局的声音控制。

		// Given the early return above, this test always passes, so the first manager becomes the
		// target of every static call.
		if(m_AudioManager == null)
		{
			m_AudioManager = this;
		}
	}

	/// <summary>
	/// Runs the cross-fade: the current source falls linearly from m_MusicVolume to 0 while the
	/// other rises from 0, over DURATION seconds of Time.time. With m_MusicVolume 0.3, half a
	/// second in tweenT is 0.5 and both sources sit at 0.15.
	/// </summary>
	void Update()
	{
		if(m_IsFade)
		{
			float tweenT = (Time.time - m_Timer) / DURATION;

            if (m_CurrentMusicSource == m_MusicSource1) {
                m_CurrentMusicSource.volume = m_MusicVolume - tweenT * m_MusicVolume;
                m_MusicSource2.volume = tweenT * m_MusicVolume;
            } else {
                m_CurrentMusicSource.volume = m_MusicVolume - tweenT * m_MusicVolume;
                m_MusicSource1.volume = tweenT * m_MusicVolume;
            }

			// On the final frame tweenT can pass 1, so the outgoing source is pinned to 0 and
			// stopped, the roles swap, and the new current source is set to exactly m_MusicVolume.
			if(tweenT >= 1){
				m_IsFade = false;
				m_CurrentMusicSource.volume = 0;
				m_CurrentMusicSource.Stop();
                if (m_CurrentMusicSource == m_MusicSource1) {
                    m_CurrentMusicSource = m_MusicSource2;
                } else {
                    m_CurrentMusicSource = m_MusicSource1;
                }
				m_CurrentMusicSource.volume = m_MusicVolume;
			}
		}
	}

	/// <summary>
	/// With fade, the new clip starts silently on whichever source is not current, and Update swaps
	/// the roles after DURATION; m_CurrentMusicSource still points at the old clip until then. A
	/// second fading call during a fade restarts m_Timer and replaces the clip on that same
	/// incoming source.
	/// </summary>
	protected void PlayMusic2(int index, bool fade, bool loop)
	{
		if(fade)
		{
			m_IsFade = true;
			m_Timer = Time.time;

            if (m_CurrentMusicSource == m_MusicSource1) {
                m_MusicSource2.clip = m_MusicList[index];
                m_MusicSource2.volume = 0;
                m_MusicSource2.loop = loop;
                m_MusicSource2.Play();
            } else {
                m_MusicSource1.clip = m_MusicList[index];
                m_MusicSource1.volume = 0;
                m_MusicSource1.loop = loop;
                m_MusicSource1.Play();
            }
		}
		else
		{
            // Without a fade the clip replaces the current source's clip straight away, and a
            // cross-fade still running is ended so it cannot silence this clip.
            // m_CurrentMusicIndex is recorded in both cases.
            if (m_IsFade) {
                m_IsFade = false;
                m_MusicSource1.Stop();
                m_MusicSource2.Stop();
                m_CurrentMusicSource.volume = m_MusicVolume;
            }
            m_CurrentMusicSource.clip = m_MusicList[index];
            m_CurrentMusicSource.loop = loop;
            m_CurrentMusicSource.Play();
		}
		m_CurrentMusicIndex = index;
	}

	/// <summary>
	/// Does nothing while music is disabled, and the request is not kept for a later EnableMusic;
	/// an index outside m_MusicList is ignored. Unlike the sound methods it reads m_AudioManager
	/// without a null check, so a manager must have awoken first.
	/// </summary>
	public static void PlayMusic(int index, bool fade, bool loop = true)
	{
		if(!m_EnableMusic) return;

		if(m_AudioManager.m_MusicList == null)
			return;
		if(index < 0 || index >= m_AudioManager.m_MusicList.Length)
			return;

		m_AudioManager.PlayMusic2(index, fade, loop);
	}

	/// <summary>
	/// This returns the first free slot. When all slots are busy it falls back to slot 0, cutting
	/// off whatever is playing there. The older clear coroutine for that slot can then free it
	/// early only when the same clip plays there again.
	/// </summary>
	private static int GetUnusedAudioObject()
	{
		for(int iLoop=0; iLoop<m_AudioObject.Length; iLoop++)
		{
			if(!m_AudioObject[iLoop].m_IsUse)
				return iLoop;
		}
		return 0;
	}

	/// <summary>
	/// Plays any clip at a world position on a pooled slot at m_SoundVolume; clip must not be null,
	/// because its length is read to time the slot's release.
	/// </summary>
	public static void PlaySound(AudioClip clip, Vector3 pos)
	{
		if(!m_EnableSound)
			return;
		if(m_AudioManager == null)
			return;
		int ID = GetUnusedAudioObject();
        m_AudioObject[ID].m_IsUse = true;
        m_AudioObject[ID].m_ThisT.position = pos;
        m_AudioObject[ID].m_Source.clip = clip;
        m_AudioObject[ID].m_Source.volume = m_AudioManager.m_SoundVolume;
        m_AudioObject[ID].m_Source.Play();
        // The release waits the clip's full length, so a 2-second clip keeps its slot busy for 2
        // seconds of game time.
        float duration = m_AudioObject[ID].m_Source.clip.length;
		m_AudioManager.StartCoroutine(m_AudioManager.ClearAudioObject(ID, duration));
	}

	/// <summary>
	/// Same as the positioned overload, but the slot's transform stays wherever the last positioned
	/// sound on that slot put it.
	/// </summary>
	public static void PlaySound(AudioClip clip)
	{
		if(!m_EnableSound)
			return;
		if(m_AudioManager == null)
			return;
		int ID = GetUnusedAudioObject();
        m_AudioObject[ID].m_IsUse = true;
        m_AudioObject[ID].m_Source.clip = clip;
        m_AudioObject[ID].m_Source.volume = m_AudioManager.m_SoundVolume;
        m_AudioObject[ID].m_Source.Play();
        float duration = m_AudioObject[ID].m_Source.clip.length;
		m_AudioManager.StartCoroutine(m_AudioManager.ClearAudioObject(ID, duration));
	}

	/// <summary>
	/// Stops every pool slot whose current clip is the indexed clip and frees it at once. The clip
	/// stays assigned, so if nothing else plays there first, that slot's pending clear later finds
	/// the same clip and only sets the flag false again.
	/// </summary>
	protected void CloseSoundByIndex(int index)
	{
		if(m_SoundList == null)
			return;
		if(index < 0 || index >= m_SoundList.Length)
			return;
        for (int loop = 0; loop < m_AudioObject.Length; loop++) {
            if (m_AudioObject[loop].m_Source.clip == m_SoundList[index]) {
                m_AudioObject[loop].m_Source.Stop();
                m_AudioObject[loop].m_IsUse = false;
            }
        }
	}

	protected void PlaySoundByIndex(int index)
	{
		if(m_SoundList == null)
			return;
		if(index < 0 || index >= m_SoundList.Length)
			return;
        int ID = GetUnusedAudioObject();

        m_AudioObject[ID].m_IsUse = true;
        m_AudioObject[ID].m_Source.clip = m_SoundList[index];
        // Effects play at m_SoundVolume, so they are muted when it is 0.
        m_AudioObject[ID].m_Source.volume = m_AudioManager.m_SoundVolume;
        m_AudioObject[ID].m_Source.Play();

        float duration = m_AudioObject[ID].m_Source.clip.length;
        StartCoroutine(ClearAudioObject(ID, duration));
	}

    protected void PlaySoundByIndex(int index,float volume)
    {
        if (m_SoundList == null)
            return;
        if (index < 0 || index >= m_SoundList.Length)
            return;
        int ID = GetUnusedAudioObject();

        m_AudioObject[ID].m_IsUse = true;
        m_AudioObject[ID].m_Source.clip = m_SoundList[index];
        // A sound volume of 0 mutes these too. Otherwise the caller's volume is used.
        if (m_AudioManager.m_SoundVolume == 0)
        {
            m_AudioObject[ID].m_Source.volume = 0;
        }
        else
        {
            m_AudioObject[ID].m_Source.volume = volume;
        }

        m_AudioObject[ID].m_Source.Play();
        
        float duration = m_AudioObject[ID].m_Source.clip.length;
        StartCoroutine(ClearAudioObject(ID, duration));
    }

	protected void PlaySoundByIndex(int index, Vector3 pos)
	{
		if(m_SoundList == null)
			return;
		if(index < 0 || index >= m_SoundList.Length)
			return;
		int ID = GetUnusedAudioObject();
        m_AudioObject[ID].m_IsUse = true;
        m_AudioObject[ID].m_ThisT.position = pos;
        m_AudioObject[ID].m_Source.clip = m_SoundList[index];
        // Reads this instance's m_SoundVolume, which is m_AudioManager's whenever the static
        // PlaySound overload is the caller.
        m_AudioObject[ID].m_Source.volume = m_SoundVolume;
        m_AudioObject[ID].m_Source.Play();
        float duration = m_AudioObject[ID].m_Source.clip.length;
        StartCoroutine(ClearAudioObject(ID, duration));
	}

	/// <summary>
	/// The static index entry points check the sound switch and the manager, then hand off to the
	/// instance methods, which check the index against m_SoundList and ignore it when out of range.
	/// </summary>
	public static void PlaySound(int index)
	{
        if (!m_EnableSound)
            return;
        if (m_AudioManager == null)
            return;

        m_AudioManager.PlaySoundByIndex(index);
	}

	/// <summary>
	/// Also gated by the sound switch, so while sounds are disabled it stops nothing;
	/// EnableSound(false) has already stopped the busy slots by then.
	/// </summary>
	public static void CloseSound(AUDIO_INDEX index)
	{
        if (!m_EnableSound)
            return;
        if (m_AudioManager == null)
            return;
        m_AudioManager.CloseSoundByIndex((int)index);
	}
	public static void PlaySound(AUDIO_INDEX Index)
	{
		if (!m_EnableSound)
			return;
		if (m_AudioManager == null)
			return;
		m_AudioManager.PlaySoundByIndex((int)Index);
	}
	public static void PlaySound(AUDIO_INDEX Index, float volume)
	{
		if (!m_EnableSound)
			return;
		if (m_AudioManager == null)
			return;
		m_AudioManager.PlaySoundByIndex((int)Index,volume);
	}

	public static void PlaySound(int index, Vector3 pos)
	{
        if (!m_EnableSound)
            return;
        if (m_AudioManager == null)
            return;

		m_AudioManager.PlaySoundByIndex(index, pos);
	}

	/// <summary>
	/// Each frame this moves the slot onto the main camera position captured in Awake, for as long
	/// as duration stays positive, and the zero-delay clear follows the loop.
	/// </summary>
	static IEnumerator SoundRoutine2D(int ID, float duration)
	{
		while(duration>0)
		{
			m_AudioObject[ID].m_ThisT.position = m_Cam.position;
			yield return null;
		}

		m_AudioManager.StartCoroutine(m_AudioManager.ClearAudioObject(ID, 0));
	}

	/// <summary>
	/// The delay is scaled game time, so the slot is freed later when time is slowed and never
	/// while timeScale is 0. A slot that meanwhile plays another clip is left to that clip's clear.
	/// </summary>
	IEnumerator ClearAudioObject (int ID, float duration)
	{
		// StartCoroutine runs this body up to its first yield immediately, so the clip captured
		// here is the one the caller has just assigned and started.
		AudioClip clip = m_AudioObject[ID].m_Source.clip;
		yield return new WaitForSeconds(duration);
        if (m_AudioObject[ID].m_Source.clip == clip)
            m_AudioObject[ID].m_IsUse = false;
	}

	/// <summary>
	/// Sets the global listener volume, which scales every pooled effect but not the music sources,
	/// since those ignore it; m_SoundVolume is left unchanged, so a later effect plays at
	/// m_SoundVolume times this value.
	/// </summary>
	public static void SetSFXVolume(float val)
	{
		AudioListener.volume = val;
	}

	/// <summary>
	/// A Duration of 0 with IsFade true still goes through HOTween. Both sources are set, including
	/// the stopped one, which the next cross-fade overwrites anyway. m_MusicVolume takes the new
	/// value, so later fades use it.
	/// </summary>
	public static void SetMusicVolume(float val, bool IsFade = false, float Duration = 0f)
	{
		if (m_AudioManager)
			m_AudioManager.m_MusicVolume = val;
		//当需要带淡入淡出的动画时，Duration，如果设置Duration等于0，则不带淡入淡出。
		if (IsFade)
		{
            // HOTween tweens each source's volume property from its current value to val over
            // Duration seconds; the null checks let this run safely before any manager has awoken.
            if(m_AudioManager && m_AudioManager.m_MusicSource1)
            HOTween.To(m_AudioManager.m_MusicSource1, Duration, new TweenParms().Prop("volume", val));
            if (m_AudioManager && m_AudioManager.m_MusicSource2)
            HOTween.To(m_AudioManager.m_MusicSource2, Duration, new TweenParms().Prop("volume", val));
		}
		else
		{
            if (m_AudioManager && m_AudioManager.m_MusicSource1)
                m_AudioManager.m_MusicSource1.volume = val;
            if (m_AudioManager && m_AudioManager.m_MusicSource2)
                m_AudioManager.m_MusicSource2.volume = val;
		}
	}

    /// <summary>
    /// Disabling stops every busy slot and frees the non-looping ones; a looping one stays marked
    /// busy, and enabling calls Play on every busy slot, which starts its clip again from the
    /// beginning. The pool creates its sources with loop false, and clear coroutines keep running
    /// while sound is off.
    /// </summary>
    public static void EnableSound(bool enable)
    {
        m_EnableSound = enable;
        if (enable)
        {
            for (int loop = 0; loop < m_AudioObject.Length; loop++)
            {
                if (m_AudioObject[loop].m_IsUse)
                    m_AudioObject[loop].m_Source.Play();
            }
        }
        else
        {
            for (int loop = 0; loop < m_AudioObject.Length; loop++)
            {
                if (m_AudioObject[loop].m_IsUse)
                {
                    m_AudioObject[loop].m_Source.Stop();
                    if (!m_AudioObject[loop].m_Source.loop)
                        m_AudioObject[loop].m_IsUse = false;
                }
            }
        }
    }

    /// <summary>
    /// Disabling the components stops both music sources. Re-enabling them plays the current
    /// source again.
    /// </summary>
    public static void EnableMusic(bool enable)
    {
        m_EnableMusic = enable;
        if(m_AudioManager && m_AudioManager.m_MusicSource1)
            m_AudioManager.m_MusicSource1.enabled = enable;
        if (m_AudioManager && m_AudioManager.m_MusicSource2)
            m_AudioManager.m_MusicSource2.enabled = enable;
        // Only the current source is restarted, and PlayMusic ignores requests made while music
        // was off, so the clip heard again is the one that was current before.
        if (enable && m_AudioManager && !m_AudioManager.m_CurrentMusicSource.isPlaying)
            m_AudioManager.m_CurrentMusicSource.Play();
    }
}

/// <summary>
/// A second, independent effect pool: its statics are separate from CSAudioManager's, so it has its
/// own m_AudioManager, slots and sound switch, and neither class frees the other's slots. Its
/// pooled sources are given no volume, so they play at the AudioSource default of 1 scaled by the
/// listener volume.
/// </summary>
public class CSAudioManagerVoices : MonoBehaviour
{
    public static CSAudioManagerVoices m_AudioManager;
    protected static AudioListener m_Listener;
    protected static AudioObject[] m_AudioObject;
    protected static Transform m_Cam;

    public AudioClip[] m_SoundList;

    protected AudioSource m_MusicSource1;
    protected AudioSource m_MusicSource2;
    protected AudioSource m_CurrentMusicSource;
    public float m_MinFallOffRange = 30f;
    public int m_SoundTotalCount = 20;

    public float m_MusicVolume = 0.3f;
    public float m_SoundVolume = 0.8f;

    protected GameObject m_ThisObj;
    protected static bool m_EnableSound = true;
    protected int m_CurrentMusicIndex = -1;
    protected float m_Timer;
    protected bool m_IsFade;

    public static bool IsSound
    {
        get { return m_EnableSound; }
    }

    void Awake()
    {
        if (m_AudioManager != null)
            return;

        m_ThisObj = gameObject;
        m_Cam = Camera.main.transform;

        // 背景音乐初始化。

        m_MusicSource1 = m_ThisObj.AddComponent<AudioSource>();
        m_MusicSource1.loop = true;
        m_MusicSource1.playOnAwake = false;
        m_MusicSource1.volume = m_MusicVolume;
        m_MusicSource1.ignoreListenerVolume = true; // 忽略音量大小控制，避免声音声效被关闭背景音乐会被影响。

        m_MusicSource2 = m_ThisObj.AddComponent<AudioSource>();
        m_MusicSource2.loop = true;
        m_MusicSource2.playOnAwake = false;
        m_MusicSource2.volume = m_MusicVolume;
        m_MusicSource2.ignoreListenerVolume = true;

        m_CurrentMusicSource = m_MusicSource1;

        // 音效初始化。

        m_AudioObject = new AudioObject[m_SoundTotalCount];

        for (int iLoop = 0; iLoop < m_SoundTotalCount; iLoop++)
        {
            GameObject playObj = new GameObject();
            playObj.name = "AudioSource" + iLoop;
            AudioSource audioSrc = playObj.AddComponent<AudioSource>();
            audioSrc.playOnAwake = false;
            audioSrc.loop = false;
            audioSrc.minDistance = m_MinFallOffRange;
            Transform t = playObj.transform;
            t.parent = m_ThisObj.transform;

            m_AudioObject[iLoop] = new AudioObject(audioSrc, t);
        }

        // Both managers write this same global listener volume, so whichever Awake runs last
        // decides it.
        AudioListener.volume = m_SoundVolume; // 全局的声音控制。

        if (m_AudioManager == null)
        {
            m_AudioManager = this;
        }
    }

    private static int GetUnusedAudioObject()
    {
        for (int iLoop = 0; iLoop < m_AudioObject.Length; iLoop++)
        {
            if (!m_AudioObject[iLoop].m_IsUse)
                return iLoop;
        }
        return 0;
    }

    public static void PlaySound(AudioClip clip, Vector3 pos)
    {
        if (!m_EnableSound)
            return;
        if (m_AudioManager == null)
            return;
        int ID = GetUnusedAudioObject();
        m_AudioObject[ID].m_IsUse = true;
        m_AudioObject[ID].m_ThisT.position = pos;
        m_AudioObject[ID].m_Source.clip = clip;
        m_AudioObject[ID].m_Source.Play();
        float duration = m_AudioObject[ID].m_Source.clip.length;
        m_AudioManager.StartCoroutine(m_AudioManager.ClearAudioObject(ID, duration));
    }

    public static void PlaySound(AudioClip clip)
    {
        if (!m_EnableSound)
            return;
        if (m_AudioManager == null)
            return;
        int ID = GetUnusedAudioObject();
        m_AudioObject[ID].m_IsUse = true;
        m_AudioObject[ID].m_Source.clip = clip;
        m_AudioObject[ID].m_Source.Play();
        float duration = m_AudioObject[ID].m_Source.clip.length;
        m_AudioManager.StartCoroutine(m_AudioManager.ClearAudioObject(ID, duration));
    }

    protected void PlaySoundByIndex(int index)
    {
        if (m_SoundList == null)
            return;
        if (index < 0 || index >= m_SoundList.Length)
            return;
        int ID = GetUnusedAudioObject();

        m_AudioObject[ID].m_IsUse = true;
        m_AudioObject[ID].m_Source.clip = m_SoundList[index];
        m_AudioObject[ID].m_Source.Play();

        float duration = m_AudioObject[ID].m_Source.clip.length;
        StartCoroutine(ClearAudioObject(ID, duration));
    }

    protected void PlaySoundByIndex(int index, Vector3 pos)
    {
        if (m_SoundList == null)
            return;
        if (index < 0 || index >= m_SoundList.Length)
            return;
        int ID = GetUnusedAudioObject();
        m_AudioObject[ID].m_IsUse = true;
        m_AudioObject[ID].m_ThisT.position = pos;
        m_AudioObject[ID].m_Source.clip = m_SoundList[index];
        m_AudioObject[ID].m_Source.Play();
        float duration = m_AudioObject[ID].m_Source.clip.length;
        StartCoroutine(ClearAudioObject(ID, duration));
    }

    public static void PlaySound(int index)
    {
        if (!m_EnableSound)
            return;
        if (m_AudioManager == null)
            return;

        m_AudioManager.PlaySoundByIndex(index);
    }

    public static void PlaySound(int index, Vector3 pos)
    {
        if (!m_EnableSound)
            return;
        if (m_AudioManager == null)
            return;

        m_AudioManager.PlaySoundByIndex(index, pos);
    }

    /// <summary>
    /// Frees the slot after the wait whatever clip is playing there by then, without the clip check
    /// CSAudioManager's version makes.
    /// </summary>
    IEnumerator ClearAudioObject(int ID, float duration)
    {
        yield return new WaitForSeconds(duration);
        m_AudioObject[ID].m_IsUse = false;
    }

    public static void SetSFXVolume(float val)
    {
        AudioListener.volume = val;
    }

    /// <summary>
    /// Works like CSAudioManager.EnableSound but on this class's own flag and pool, so each switch
    /// must be set on its own.
    /// </summary>
    public static void EnableSound(bool enable)
    {

        m_EnableSound = enable;
        if (enable)
        {
            for (int loop = 0; loop < m_AudioObject.Length; loop++)
            {
                if (m_AudioObject[loop].m_IsUse)
                    m_AudioObject[loop].m_Source.Play();
            }
        }
        else
        {
            for (int loop = 0; loop < m_AudioObject.Length; loop++)
            {
                if (m_AudioObject[loop].m_IsUse)
                {
                    m_AudioObject[loop].m_Source.Stop();
                    if (!m_AudioObject[loop].m_Source.loop)
                        m_AudioObject[loop].m_IsUse = false;
                }
            }
        }
    }
}
