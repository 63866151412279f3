/// <summary>
/// Four input directions, plus None for no direction.
/// </summary>
public enum InputDirection
{
    Left,
    Right,
    Up,
    Down,
    None
}
