/*
 * Quality and mode settings for a time-of-day sky: clouds, mesh, sky shading, stars, moon, fog,
 * reflection, ambient light and colour output.
 */
using UnityEngine;

public enum TOD_CloudQualityType
{
    Low = 0,
    Medium = 1,
    High = 2,
}

public enum TOD_MeshQualityType
{
    Low = 0,
    Medium = 1,
    High = 2,
}

public enum TOD_SkyQualityType
{
    PerVertex = 0,
    PerPixel = 1,
}

public enum TOD_StarQualityType
{
    Low = 0,
    Medium = 1,
    High = 2,
}

public enum TOD_StarsPositionType
{
    Static = 0,
    Rotating = 1,
}

/// <summary>
/// Unlike its neighbours, this enum's values are implicit, so reordering its members changes the
/// integers stored for them.
/// </summary>
public enum TOD_MoonPositionType
{
    OppositeToSun,
    Realistic
}

public enum TOD_FogType
{
    None = 0,
    Color = 1,
    Directional = 2,
}

public enum TOD_ReflectionType
{
    None = 0,
    Cubemap = 1,
}

public enum TOD_AmbientType
{
    None = 0,
    Color = 1,
    Gradient = 2,
    Spherical = 3,
}

public enum TOD_ColorOutputType
{
    Raw = 0,
    Dithered = 1,
}

public enum TOD_ColorSpaceType
{
    Auto = 0,
    Linear = 1,
    Gamma = 2,
}

public enum TOD_ColorRangeType
{
    Auto = 0,
    HDR = 1,
    LDR = 2,
}
