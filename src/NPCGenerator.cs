using System;
using System.Collections.Generic;

/// <summary>
/// Places between the blueprint instance's minNPCs and maxNPCs NPCs on the section's driving
/// lanes, at random distances and speeds.
/// </summary>
[Serializable]
public class NPCGenerator : ThingProcessor<Section, Pool<NPCSetup>>
{
    #region Public Members
    public MinMaxFloat speedRange = new MinMaxFloat(15f, 25f);
    #endregion

    #region Protected Methods
    protected override void Process(Section section, Pool<NPCSetup> npcSetups)
    {
        Random random = section.BlueprintInstance.Random;
        List<LaneBlueprint> lanes = section.Blueprint.lanes;
        List<int> drivingLanes = new List<int>();
        for (int i = 0; i < lanes.Count; ++i)
        {
            if (lanes[i].type == LaneBlueprint.Type.Forward || lanes[i].type == LaneBlueprint.Type.Oncoming)
            {
                drivingLanes.Add(i);
            }
        }

        int count = new MinMaxInt(section.BlueprintInstance.minNPCs, section.BlueprintInstance.maxNPCs).Draw(random);
        for (int i = 0; i < count && drivingLanes.Count > 0; ++i)
        {
            NPCSetup setup = npcSetups.Take();
            setup.distance = (float)random.NextDouble() * section.Blueprint.distance;
            setup.lane = drivingLanes[random.Next(drivingLanes.Count)];
            setup.isOncoming = lanes[setup.lane].type == LaneBlueprint.Type.Oncoming;
            setup.speed = speedRange.Draw(random);
        }
    }
    #endregion
}
