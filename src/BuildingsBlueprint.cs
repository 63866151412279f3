using UnityEngine;

/// <summary>
/// The ranges box buildings are drawn from: length along the road, depth away from it, height,
/// and the gap before each one.
/// </summary>
[CreateAssetMenu()]
public class BuildingsBlueprint : ScriptableObject
{
    #region Public Members
    public MinMaxFloat length = new MinMaxFloat(10f, 30f);
    public MinMaxFloat depth = new MinMaxFloat(10f, 20f);
    public MinMaxFloat height = new MinMaxFloat(8f, 40f);
    public MinMaxFloat gap = new MinMaxFloat(2f, 10f);
    #endregion
}
