namespace GooglePlayGames.BasicApi

{

/// <summary>
/// The time span under which you return the leaderboard data.
/// </summary>
public enum LeaderboardTimeSpan
{
    /// <summary>
    /// The last 24 hours.
    /// </summary>
    Daily = 1,
    /// <summary>
    /// The last 7 days.
    /// </summary>
    Weekly = 2,
    /// <summary>
    /// Data for all time.
    /// </summary>
    AllTime = 3,
}
}
