using UnityEngine;

/// <summary>
/// A vehicle's place on the track: setting Distance or Lane looks up its TrackPosition and moves
/// the transform there.
/// </summary>
public class VehicleProxy : MonoBehaviour
{
    #region Private Members
    private float _distance;
    private int _lane;
    private TrackPosition _trackPosition;
    private VehicleStats _statsInstance = new VehicleStats();
    #endregion

    #region Properties
    public float Distance { get { return _distance; } set { _distance = value; UpdateTrackPosition(); } }
    public int Lane { get { return _lane; } set { _lane = value; UpdateTrackPosition(); } }
    public TrackPosition TrackPosition { get { return _trackPosition; } }
    public VehicleStats StatsInstance { get { return _statsInstance; } }
    #endregion

    #region Private Methods
    private void UpdateTrackPosition()
    {
        _trackPosition = Track.Instance.GetTrackPosition(_distance, _lane);
        transform.position = _trackPosition.position;
    }
    #endregion
}
