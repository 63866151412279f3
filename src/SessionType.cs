/// <summary>
/// Kind of play session, with None when no session applies.
/// </summary>
public enum SessionType
{
    None,
    Tutorial,
    Endless,
    Race
}
