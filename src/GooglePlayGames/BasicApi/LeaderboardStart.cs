namespace GooglePlayGames.BasicApi

{

/// <summary>
/// From which part of the leaderboard to start retrieving scores.
/// </summary>
public enum LeaderboardStart
{
    /// <summary>
    /// The most to score in the leaderboard is where to start.
    /// </summary>
    TopScores = 1,

    /// <summary>
    /// The player is where to start.
    /// </summary>
    PlayerCentered = 2,
}
}
