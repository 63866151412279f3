/*
 * Describes one kind of road section as an asset: its lanes, NPC count bounds, length and exit
 * rotation limits, plus the object blueprints it may place. Prepare readies every lane before a
 * section is built from it.
 */
#pragma warning disable 0414
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
[CreateAssetMenu()]
public class SectionBlueprint : ScriptableObject
{
    #region Types
    #endregion

    #region Constants
    #endregion

    #region Public Members
    public float minExitRotation;

    public List<LaneBlueprint> lanes = new List<LaneBlueprint>();

    /// <summary>
    /// Copied into a SectionBlueprintInstance by its Init, so changing an instance leaves the asset
    /// untouched.
    /// </summary>
    public int minNPCs = 0;
    public int maxNPCs;

    public float distance = 200;
    public float maxExitRotation = 120;
    #endregion

    #region Protected Members
    [SerializeField]
    private List<ObjectBlueprint> _objects = new List<ObjectBlueprint>();
    #endregion

    #region Private Members
    #endregion

    #region Events
    #endregion

    #region Properties
    public List<ObjectBlueprint> Objects { get { return _objects; } }
    #endregion

    #region Public Methods
    public void Prepare(World world)
    {
        for (int i = 0; i < lanes.Count; ++i)
        {
            LaneBlueprint lane = lanes[i];
            // Null lane entries are skipped rather than prepared.
            if (lane != null)
            {
                lane.Prepare();
            }
        }
    }
    #endregion

    #region Protected Methods
    #endregion

    #region Private Methods
    #endregion
}
