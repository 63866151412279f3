using System;
using System.Collections.Generic;

/// <summary>
/// The paths of a section's road, each with a point per node of its track path.
/// </summary>
[Serializable]
public class SectionPaths
{
    #region Types
    public enum PathType
    {
        CenterLine,
        RoadEdge,
        LaneBoundary
    }
    #endregion

    #region Public Members
    public SectionPath centerLine = new SectionPath();

    /// <summary>
    /// The left edge of the road, then the right one.
    /// </summary>
    public SectionPath[] roadEdges = { new SectionPath(), new SectionPath() };

    /// <summary>
    /// From left to right: lane i lies between boundaries i and i + 1.
    /// </summary>
    public List<SectionPath> laneBoundaries = new List<SectionPath>();
    #endregion

    #region Public Methods
    public void Clear()
    {
        centerLine.Points.Clear();
        roadEdges[0].Points.Clear();
        roadEdges[1].Points.Clear();
        laneBoundaries.Clear();
    }
    #endregion
}
