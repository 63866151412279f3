using UnityEngine;

/// <summary>
/// A MonoBehaviour of which the scene holds one, reached through Instance once it has woken.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
{
    #region Private Members
    private static T _instance;
    #endregion

    #region Properties
    public static T Instance { get { return _instance; } }
    #endregion

    #region Unity Methods
    protected virtual void Awake()
    {
        _instance = (T)this;
    }
    #endregion
}
