public class GameManager : SingletonBehaviour<GameManager>
{
    #region Public Members
    public Player player;
    #endregion
}
