/// <summary>
/// Six named blend modes for combining two colour layers.
/// </summary>
public enum BlendStyle
{
    Multiply,
    Screen,
    Overlay,
    Difference,
    Average,
    Negation
}
