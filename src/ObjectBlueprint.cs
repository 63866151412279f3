/*
 * Describes a placeable track object as an asset: a TrackObject prefab, where it sits (center,
 * track or terrain), a float distance range and an integer spawn range. The fields are serialized
 * for editing and exposed only through read-only properties, so other code can read a blueprint
 * but not change it.
 */
using UnityEngine;

[CreateAssetMenu()]
public class ObjectBlueprint : ScriptableObject
{
    #region Types
    public enum LocationType
    {
        Center,
        Track,
        Terrain
    }
    #endregion

    #region Constants
    #endregion

    #region Public Members
    #endregion

    #region Protected Members
    [SerializeField] private TrackObject _prefab;
    [SerializeField] private LocationType _location = LocationType.Center;

    [SerializeField] private MinMaxFloat _distanceRange;
    [SerializeField] private MinMaxInt _spawnRange;
    #endregion

    #region Private Members
    #endregion

    #region Events
    #endregion
    
    #region Properties
    public TrackObject Prefab { get { return _prefab; } }
    public LocationType Location { get { return _location; } }

    public MinMaxFloat DistanceRange { get { return _distanceRange; } }
    public MinMaxInt SpawnRange { get { return _spawnRange; } }
    #endregion

    #region Public Methods
    #endregion

    #region Protected Methods
    #endregion

    #region Private Methods
    #endregion
}
