/*
 * Makes one child AudioSource per SFX value on Awake and plays each preset on the source for its
 * channel. A preset's channel picks its source by the channel's int value, which matches the order
 * of the sources only while the SFX values run 0, 1, 2 and so on without gaps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound presets, one AudioSource per SFX channel.
/// </summary>
public class SFXManager : SingletonBehaviour<SFXManager>
{
    #region Private Members
    private List<AudioSource> _sources = new List<AudioSource>();
    #endregion

    #region Unity Methods
    protected override void Awake()
    {
        base.Awake();
        foreach (SFX channel in Enum.GetValues(typeof(SFX)))
        {
            GameObject sourceObject = new GameObject(channel.ToString());
            sourceObject.transform.SetParent(transform, false);
            _sources.Add(sourceObject.AddComponent<AudioSource>());
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// An unset preset plays nothing.
    /// </summary>
    public static void PlaySFX(SFXPreset preset)
    {
        if (preset == null)
        {
            return;
        }

        // Instance must have woken first; PlayOneShot lets sounds on one channel overlap instead
        // of cutting each other off.
        Instance._sources[(int)preset.channel].PlayOneShot(preset.clip, preset.volume);
    }
    #endregion
}
