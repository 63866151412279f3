/// <summary>
/// Character style choice: inherit, normal, or italic.
/// </summary>
public enum TCharStyle
{
    Inherit,
    Normal,
    Italic
}
