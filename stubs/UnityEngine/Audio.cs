// Stand-in for Unity's AudioSource and AudioClip. Nothing is heard: each Play and PlayOneShot prints "[sound] CLIPNAME" on stdout,
// and the source keeps its state (clip, loop, volume, mute; playing from Play until Stop, as placeholder clips have no length).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        private AudioClip() { }

        /// <summary>Seconds; unknown (0) for the silent placeholders.</summary>
        public float length => 0f;

        /// <summary>A silent clip standing for the sound file of that name.</summary>
        public static AudioClip CreatePlaceholder(string name)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private bool m_Loop;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Mute;
        private bool m_Playing;
        private bool m_Paused;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool mute { get => m_Mute; set => m_Mute = value; }
        public bool isPlaying => m_Playing && !m_Paused;

        public void Play()
        {
            if (m_Clip == null) return;
            m_Playing = true;
            m_Paused = false;
            Console.WriteLine("[sound] " + m_Clip.name);
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
        }

        public void Pause()
        {
            if (m_Playing) m_Paused = true;
        }

        /// <summary>Plays the clip once on top of whatever the source plays; it does not change clip or isPlaying.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) return;
            Console.WriteLine("[sound] " + clip.name);
        }
    }
}
