/// <summary>
/// How a leaderboard score is read: as a plain integer or as milliseconds of time.
/// </summary>
public enum LeaderboardFormat
{
    Integer,
    TimeMilliseconds
}
