// Stand-in for the Unity engine's API (UnityEngine): AudioClip and AudioSource. There is no audio
// device: PlayOneShot writes what it plays through Debug.Log.
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Only its name is kept: nothing reads the rest.</summary>
    public sealed class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private float _volume = 1f;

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
