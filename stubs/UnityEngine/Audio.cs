// Part of the UnityEngine stand-in: AudioClip, AudioSource and AudioListener. There is no sound
// device: clips are blank named objects with a length (1 second unless the asset says otherwise),
// and a source keeps its settings and its play state on the game clock.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        bool playing;
        float startTime;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

        public bool isPlaying
        {
            get
            {
                if (!playing || m_Clip == null) return false;
                return m_Loop || Time.time - startTime < m_Clip.length;
            }
        }

        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }
    }

    public sealed class AudioListener : Behaviour
    {
        static float s_Volume = 1f;

        public static float volume { get { return s_Volume; } set { s_Volume = value; } }
    }
}
