/// <summary>
/// Steering state: none, turning, or drifting.
/// </summary>
public enum SteeringMode
{
    None,
    Turn,
    Drift
}
