// Stand-in for Unity's audio: clips are placeholders with a length; a source plays until that length of game time has passed.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float m_Length;

        AudioClip()
        {
        }

        public static AudioClip Create(string name, float length)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Length = length;
            return clip;
        }

        public float length
        {
            get { return m_Length; }
        }
    }

    public sealed class AudioListener : Behaviour
    {
        static float s_Volume = 1f;

        public static float volume
        {
            get { return s_Volume; }
            set { s_Volume = value; }
        }
    }

    public sealed class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        bool m_Loop;
        bool m_Playing;
        float m_PlayStart;
        float m_StoppedTime;

        public bool playOnAwake { get; set; } = true;
        /// <summary>
        /// Volume, ignoreListenerVolume and minDistance are only stored in this stub, as is
        /// AudioListener.volume; Unity applies all of them to the sound that is heard.
        /// </summary>
        public float volume { get; set; } = 1f;
        public bool ignoreListenerVolume { get; set; }
        public float minDistance { get; set; } = 1f;

        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                if (!ReferenceEquals(m_Clip, value))
                {
                    Stop();
                }
                m_Clip = value;
            }
        }

        public bool loop
        {
            get { return m_Loop; }
            set
            {
                if (!isPlaying)
                {
                    m_Playing = false;
                }
                else if (m_Loop && !value)
                {
                    m_PlayStart = Time.time - time;
                }
                m_Loop = value;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || !m_Clip)
                {
                    return false;
                }
                return m_Loop || Time.time < m_PlayStart + m_Clip.length;
            }
        }

        public float time
        {
            get
            {
                if (!isPlaying)
                {
                    return m_Playing ? 0f : m_StoppedTime;
                }
                float elapsed = Time.time - m_PlayStart;
                float length = m_Clip.length;
                return m_Loop && length > 0f ? elapsed % length : elapsed;
            }
            set
            {
                if (isPlaying)
                {
                    m_PlayStart = Time.time - value;
                }
                else
                {
                    m_StoppedTime = value;
                }
            }
        }

        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            m_Playing = true;
            m_PlayStart = Time.time - m_StoppedTime;
            m_StoppedTime = 0f;
        }

        public void Stop()
        {
            m_Playing = false;
            m_StoppedTime = 0f;
        }

        void OnEnable()
        {
            if (playOnAwake && m_Clip)
            {
                Play();
            }
        }

        void OnDisable()
        {
            Stop();
        }
    }
}
