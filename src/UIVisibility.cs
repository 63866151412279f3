/// <summary>
/// UI visibility states: menu, intro, game and takedown.
/// </summary>
public enum UIVisibility
{
    Menu,
    Intro,
    Game,
    Takedown
}
