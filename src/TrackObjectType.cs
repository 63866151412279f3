/// <summary>
/// Tags a track object as the start line, the finish line, or something else.
/// </summary>
public enum TrackObjectType
{
    StartLine,
    FinishLine,
    Misc
}
