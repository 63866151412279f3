using UnityEngine;

[CreateAssetMenu()]
public class FenceBlueprint : ScriptableObject
{
    #region Public Members
    public float height = 1.5f;

    /// <summary>
    /// How far out from the road edge the fence stands.
    /// </summary>
    public float offset = 1f;
    #endregion
}
