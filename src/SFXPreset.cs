using UnityEngine;

/// <summary>
/// A sound to play: its clip, volume and channel.
/// </summary>
[CreateAssetMenu()]
public class SFXPreset : ScriptableObject
{
    #region Public Members
    public AudioClip clip;
    public float volume = 1f;
    public SFX channel = SFX.UI;
    #endregion
}
