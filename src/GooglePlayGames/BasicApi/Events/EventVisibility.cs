namespace GooglePlayGames.BasicApi.Events

{

/// <summary>
/// Represents the visible state of an event.
/// </summary>
public enum EventVisibility
{
    /// <summary>
    /// The event is hidden from the player.
    /// </summary>
    Hidden = 1,

    /// <summary>
    /// The event is shown on the main UI.
    /// </summary>
    Revealed = 2,
}
}
