using System;

/// <summary>
/// A vehicle's stats as they stand in a run.
/// </summary>
[Serializable]
public class VehicleStats
{
    #region Public Members
    public float topSpeedXP;
    #endregion
}
