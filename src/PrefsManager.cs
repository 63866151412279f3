using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Typed preferences over PlayerPrefs, with a signal per key when a value is set.
/// </summary>
public static class PrefsManager
{
    #region Private Members
    private static Dictionary<string, Action<string>> _changedSignals = new Dictionary<string, Action<string>>();
    #endregion

    #region Public Methods
    public static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(GetStoredKey(key, PrefPrimitive.Bool), defaultValue ? 1 : 0) != 0;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(GetStoredKey(key, PrefPrimitive.Bool), value ? 1 : 0);

        Action<string> handler;
        if (_changedSignals.TryGetValue(key, out handler))
        {
            handler(key);
        }
    }

    public static void AddChangedSignal(string key, Action<string> handler)
    {
        Action<string> handlers;
        _changedSignals.TryGetValue(key, out handlers);
        _changedSignals[key] = handlers + handler;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Each primitive keeps its values under its own keys, so a bool and an int of the same name
    /// do not overwrite each other.
    /// </summary>
    private static string GetStoredKey(string key, PrefPrimitive primitive)
    {
        return primitive + "." + key;
    }
    #endregion
}
