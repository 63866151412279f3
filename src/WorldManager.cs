using System;

/// <summary>
/// Holds the current world and tells TrackGenerator and the blueprint supplier when it changes.
/// </summary>
public static class WorldManager
{
    #region Private Members
    private static World _currentWorld;
    #endregion

    #region Events
    public static event Action<World> sigWorldChanged;
    #endregion

    #region Properties
    public static World CurrentWorld { get { return _currentWorld; } }
    #endregion

    #region Public Methods
    public static void SetWorld(World world)
    {
        _currentWorld = world;
        if (sigWorldChanged != null)
        {
            sigWorldChanged(world);
        }
    }
    #endregion
}
