/*
 * A world is an asset of fence blueprints, a buildings blueprint and the track and terrain
 * textures. SectionBlueprintSupplier hands its current world to each section blueprint instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The look of a stretch of track: its fences, buildings and textures.
/// </summary>
[CreateAssetMenu()]
public class World : ScriptableObject
{
    #region Private Members
    [SerializeField] private List<FenceBlueprint> _fenceBlueprints = new List<FenceBlueprint>();
    [SerializeField] private BuildingsBlueprint _buildingsBlueprint;
    [SerializeField] private Texture _trackTexture;
    [SerializeField] private Texture _terrainTexture;
    #endregion

    #region Properties
    /// <summary>
    /// The list itself is returned, so callers that add or remove entries change the asset's list.
    /// It has no setter, unlike the other three properties.
    /// </summary>
    public List<FenceBlueprint> FenceBlueprints { get { return _fenceBlueprints; } }
    public BuildingsBlueprint BuildingsBlueprint { get { return _buildingsBlueprint; } set { _buildingsBlueprint = value; } }
    public Texture TrackTexture { get { return _trackTexture; } set { _trackTexture = value; } }
    public Texture TerrainTexture { get { return _terrainTexture; } set { _terrainTexture = value; } }
    #endregion
}
