namespace GooglePlayGames.BasicApi

{

/// <summary>
/// Represents a collection of leaderboards.
/// </summary>
public enum LeaderboardCollection
{
    /// <summary>
    /// The leaderboard is shown to all players.
    /// </summary>
    Public = 1,
    /// <summary>
    /// The leaderboard is shown only to the player's social circles.
    /// </summary>
    Social = 2,
}

}
