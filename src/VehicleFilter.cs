/// <summary>
/// Serializable filter for picking vehicles by purchased, locked or unlocked state.
/// </summary>
[System.Serializable]
public enum VehicleFilter
{
    Purchased,
    Locked,
    Unlocked
}
