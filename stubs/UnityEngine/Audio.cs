// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// AudioClip and AudioSource: a source keeps its clip, volume and play state; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_clip;
        [SerializeField] private float m_volume = 1f;
        [SerializeField] private float m_pitch = 1f;
        [SerializeField] private bool m_loop;
        [SerializeField] private bool m_playOnAwake = true;
        private bool m_playing;
        private float m_startTime;
        private float m_pausedAt = -1f;

        public AudioClip clip
        {
            get { return m_clip; }
            set { m_clip = value; }
        }

        public float volume
        {
            get { return m_volume; }
            set { m_volume = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return m_pitch; }
            set { m_pitch = value; }
        }

        public bool loop
        {
            get { return m_loop; }
            set { m_loop = value; }
        }

        public bool playOnAwake
        {
            get { return m_playOnAwake; }
            set { m_playOnAwake = value; }
        }

        public bool isPlaying
        {
            get
            {
                if (!m_playing || m_pausedAt >= 0f)
                {
                    return false;
                }
                // The end of play is judged from the real time since Play, times the absolute
                // pitch, against the clip length, unlike Unity, which reports the actual playback;
                // a disabled source or a missing clip also ends it.
                if (!isActiveAndEnabled || m_clip == null ||
                    (!m_loop && (Time.s_realtime - m_startTime) * Mathf.Abs(m_pitch) >= m_clip.length))
                {
                    m_playing = false;
                }
                return m_playing;
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            m_playing = m_clip != null;
            m_startTime = Time.s_realtime;
            m_pausedAt = -1f;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                m_pausedAt = Time.s_realtime;
            }
        }

        public void Stop()
        {
            m_playing = false;
            m_pausedAt = -1f;
        }
    }
}
