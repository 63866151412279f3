using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the blueprint's lanes side by side, left to right, centred on the section's track path,
/// each as wide as its width times its widthScale at that point's share of the section distance.
/// </summary>
[Serializable]
public class PathsGenerator : ThingProcessor<Section, SectionPaths>
{
    #region Protected Methods
    protected override void Process(Section section, SectionPaths paths)
    {
        paths.Clear();
        ListOfVector2 centerLine = paths.centerLine.Points;
        centerLine.values.AddRange(section.TrackPath);

        List<LaneBlueprint> lanes = section.Blueprint.lanes;
        for (int lane = 0; lane <= lanes.Count; ++lane)
        {
            paths.laneBoundaries.Add(new SectionPath());
        }

        // PathUtility's tangents are the unit normals, pointing to the right of the path.
        PathUtility.Cache cache = new PathUtility.Cache();
        ListOfVector2 normals = PathUtility.GenerateTangents(centerLine, PathUtility.PathType.Open, cache);
        float[] widths = new float[lanes.Count];
        for (int i = 0; i < centerLine.Count; ++i)
        {
            float alpha = PathUtility.DistanceAtPoint(centerLine, i, 0f, cache) / section.Blueprint.distance;
            float roadWidth = 0f;
            for (int lane = 0; lane < lanes.Count; ++lane)
            {
                widths[lane] = lanes[lane].width * lanes[lane].widthScale.Evaluate(alpha);
                roadWidth += widths[lane];
            }

            float offset = -roadWidth / 2f;
            for (int lane = 0; lane <= lanes.Count; ++lane)
            {
                paths.laneBoundaries[lane].Points.Add(centerLine[i] + normals[i] * offset);
                offset += lane < lanes.Count ? widths[lane] : 0f;
            }
        }

        paths.roadEdges[0].Points.values.AddRange(paths.laneBoundaries[0].Points.values);
        paths.roadEdges[1].Points.values.AddRange(paths.laneBoundaries[lanes.Count].Points.values);
        section.State = Section.BuildState.PathsComplete;
    }
    #endregion
}
