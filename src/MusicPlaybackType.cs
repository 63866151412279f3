/// <summary>
/// Music modes: loop every clip, play a random clip, or play an intro then loop.
/// </summary>
public enum MusicPlaybackType
{
    LoopAllClips,
    RandomClip,
    IntroThenLoop
}
