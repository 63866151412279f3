// Stand-in for the Unity engine's API (UnityEngine): AudioClip and AudioSource. There is no audio
// device: PlayOneShot writes what it plays through Debug.Log.
using System.Globalization;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        [SerializeField] private int _samples;
        [SerializeField] private int _channels;
        [SerializeField] private int _frequency;

        public int samples { get { return _samples; } }
        public int channels { get { return _channels; } }
        public int frequency { get { return _frequency; } }
        public float length { get { return _frequency == 0 ? 0f : (float)_samples / _frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, _samples = lengthSamples, _channels = channels, _frequency = frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip _clip;
        [SerializeField] private float _volume = 1f;

        public AudioClip clip { get { return _clip; } set { _clip = value; } }
        public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }

        /// <summary>Plays nothing: there is no audio device.</summary>
        public void Play() { }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        /// <summary>Logs e.g. "AudioSource 'UI' plays 'ClickOn' at volume 0.8" (volume times volumeScale).</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "AudioSource '{0}' plays '{1}' at volume {2}", name, clip.name, _volume * volumeScale));
        }
    }
}
