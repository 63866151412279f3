/*
 * Placement for one NPC; distance is added to its section's start distance.
 */
using System;

[Serializable]
public class NPCSetup
{
    #region Public Members
    public float distance;
    public float speed;
    public int lane;
    public bool isOncoming;
    #endregion
}
