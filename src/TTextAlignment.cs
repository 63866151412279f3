/// <summary>
/// Horizontal text alignment: left, centre or right.
/// </summary>
public enum TTextAlignment
{
    Left,
    Center,
    Right
}
