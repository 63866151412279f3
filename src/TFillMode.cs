/// <summary>
/// Text fill modes: a single colour, gradient variants, projected or stretched textures, or
/// inherit.
/// </summary>
public enum TFillMode
{
    SingleColor,
    VerticalGradient,
    HorizontalGradient,
    QuadGradient,
    ProjectedTexture,
    StretchedTexture,
    Inherit
}
