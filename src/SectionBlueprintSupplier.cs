using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Configures each section TrackGenerator takes from its pool with this world and one of these
/// blueprints, drawn with the instance's own Random so the choice follows its seed.
/// </summary>
public class SectionBlueprintSupplier : MonoBehaviour, ISectionBlueprintSupplier
{
    #region Private Members
    [SerializeField] private World _world;
    [SerializeField] private List<SectionBlueprint> _blueprints = new List<SectionBlueprint>();
    #endregion

    #region Public Methods
    public void NextSectionBlueprint(SectionBlueprintInstance sectionBlueprintInstance)
    {
        SectionBlueprint blueprint = _blueprints[sectionBlueprintInstance.Random.Next(_blueprints.Count)];
        sectionBlueprintInstance.Init(_world, blueprint);
    }
    #endregion
}
