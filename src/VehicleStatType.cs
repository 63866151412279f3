/// <summary>
/// The four vehicle stats: speed, acceleration, handling and strength.
/// </summary>
public enum VehicleStatType
{
    Speed,
    Acceleration,
    Handling,
    Strength
}
