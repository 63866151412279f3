using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Configures each section TrackGenerator takes from its pool with this world and one of these
/// blueprints, drawn with the instance's own Random so the choice follows its seed. It hands
/// itself to TrackGenerator when it starts, and its world follows WorldManager's.
/// </summary>
public class SectionBlueprintSupplier : MonoBehaviour, ISectionBlueprintSupplier
{
    #region Private Members
    [SerializeField] private World _world;
    [SerializeField] private List<SectionBlueprint> _blueprints = new List<SectionBlueprint>();
    #endregion

    #region Unity Methods
    void Start()
    {
        TrackGenerator.Instance.blueprintSupplier = this;

        // One time only registration
        WorldManager.sigWorldChanged += OnWorldChanged;
    }
    #endregion

    #region Public Methods
    public void NextSectionBlueprint(SectionBlueprintInstance sectionBlueprintInstance)
    {
        SectionBlueprint blueprint = _blueprints[sectionBlueprintInstance.Random.Next(_blueprints.Count)];
        sectionBlueprintInstance.Init(_world, blueprint);
    }
    #endregion

    #region Private Methods
    private void OnWorldChanged(World world)
    {
        _world = world;
    }
    #endregion
}
