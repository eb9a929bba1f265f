// Stand-in for Unity's audio (AudioClip, AudioSource): keeps the state and logs what would be heard (Unity is not available here).
using System.Globalization;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        private AudioClip m_Clip;
        private float m_Volume = 1f;
        private bool m_Mute;
        private bool m_IsPlaying;

        public bool loop;

        // A different clip stops the source, as in Unity.
        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                if (!ReferenceEquals(value, m_Clip)) m_IsPlaying = false;
                m_Clip = value;
            }
        }

        public float volume
        {
            get { return m_Volume; }
            set
            {
                float v = Mathf.Clamp01(value);
                bool changed = v != m_Volume;
                m_Volume = v;
                if (changed && m_IsPlaying) LogState();
            }
        }

        public bool mute
        {
            get { return m_Mute; }
            set
            {
                bool changed = value != m_Mute;
                m_Mute = value;
                if (changed && m_IsPlaying) LogState();
            }
        }

        // No clip length is known: a started source plays until Stop or a clip change.
        public bool isPlaying { get { return m_IsPlaying; } }

        public void Play()
        {
            m_IsPlaying = true;
            Debug.LogHandler?.Invoke("[audio] play " + ClipName(m_Clip) + " vol=" + Vol(m_Volume) + " mute=" + m_Mute + " loop=" + loop);
        }

        public void Stop()
        {
            m_IsPlaying = false;
            Debug.LogHandler?.Invoke("[audio] stop " + ClipName(m_Clip));
        }

        private void LogState()
        {
            Debug.LogHandler?.Invoke("[audio] " + ClipName(m_Clip) + " vol=" + Vol(m_Volume) + " mute=" + m_Mute);
        }

        private static string ClipName(AudioClip c) { return c is null ? "(no clip)" : c.name; }
        private static string Vol(float v) { return v.ToString("F2", CultureInfo.InvariantCulture); }
    }
}
