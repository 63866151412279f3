/*
 * Pairs a blueprint with a world for one section and carries its own NPC bounds and random
 * generator. TrackGenerator takes these from a pool, seeds them, then inits them, and returns them
 * when their section leaves the track; Clear drops only the blueprint.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SectionBlueprintInstance
{
    #region Types
    #endregion

    #region Constants
    #endregion

    #region Public Members
    public int minNPCs = 0;
    public int maxNPCs = 0;
    #endregion

    #region Protected Members
    [SerializeField]
    private SectionBlueprint _blueprint;
    [SerializeField]
    private World _world;
    #endregion

    #region Private Members
    private System.Random _random = new System.Random();
    #endregion

    #region Properties
    public SectionBlueprint Blueprint { get { return _blueprint; } }
    public World World { get { return _world; } }
    public List<FenceBlueprint> FenceBlueprints { get { return _world.FenceBlueprints; } }
    public BuildingsBlueprint BuildingsBlueprint {  get { return _world.BuildingsBlueprint; } }
    public System.Random Random { get { return _random; } }

    #endregion

    #region Public Methods
    public void Clear()
    {
        _blueprint = null;
    }

    public void Init(World world, SectionBlueprint blueprint)
    {
        if(_blueprint != blueprint)
            _blueprint = blueprint;
        if (_world != world)
            _world = world;
        // With a null blueprint, the NPC bounds keep their previous values.
        if (_blueprint != null)
        {
            minNPCs = _blueprint.minNPCs;
            maxNPCs = _blueprint.maxNPCs;
        }
    }

    public void SetRandomSeed(int seed)
    {
        // A fresh generator per seed makes the section's random choices repeat for the same seed;
        // the default generator is unseeded.
        _random = new System.Random(seed);
    }

    #endregion

    #region Protected Methods
    #endregion

    #region Private Methods
    #endregion
}
