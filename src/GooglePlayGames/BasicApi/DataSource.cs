namespace GooglePlayGames.BasicApi

{

/// <summary>
/// Where to fetch data from.
/// This is used when loading achievements, leaderboards, and events.
/// </summary>
public enum DataSource
{
	/// <summary>
	/// Read from cache and go to network if not found.
	/// </summary>
	ReadCacheOrNetwork = 0,

	/// <summary>
	/// Read only from network.
	/// Upon success, update the cache.
	/// If there's no network (or it timed out),
	/// the returning status code will indicate this.
	/// </summary>
	ReadNetworkOnly = 1
}
}
