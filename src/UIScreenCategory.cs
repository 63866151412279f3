/// <summary>
/// Groups UI screens as either in-game or menu screens.
/// </summary>
public enum UIScreenCategory
{
    Game,
    Menu
}
