using System;
using System.Collections.Generic;
using Belvivia;
using UnityEngine;

/// <summary>
/// Fills the section mesh: the driving lanes and the markings at roadHeight, each lane's u
/// spanning its sprite in the atlas; the road's side faces down to the ground; and the terrain
/// out to half the world width from the centre line.
/// </summary>
[Serializable]
public class GroundGenerator : ThingProcessor<Section, SectionMesh>
{
    #region Public Members
    public float roadHeight = 0.2f;
    #endregion

    #region Protected Methods
    protected override void Process(Section section, SectionMesh ground)
    {
        SectionPaths paths = section.paths;
        List<Vector3> vertices = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();
        List<List<int>> subMeshes = new List<List<int>>();

        ground.roadSubMesh = AddLanes(section, vertices, uvs, subMeshes, LaneBlueprint.Type.Forward, LaneBlueprint.Type.Oncoming);
        ground.roadMarkingsSubMesh = AddLanes(section, vertices, uvs, subMeshes, LaneBlueprint.Type.Center, LaneBlueprint.Type.Spacer);

        ListOfVector2 left = paths.roadEdges[0].Points;
        ListOfVector2 right = paths.roadEdges[1].Points;
        ground.edgeSubMesh = subMeshes.Count;
        List<int> edge = new List<int>();
        subMeshes.Add(edge);
        MeshUtility.AddStrip(vertices, uvs, edge, left, 0f, 0f, left, roadHeight, 1f);
        MeshUtility.AddStrip(vertices, uvs, edge, right, roadHeight, 0f, right, 0f, 1f);

        float halfWorldWidth = TrackGenerator.Instance.worldWidth / 2f;
        ground.terrainSubMesh = subMeshes.Count;
        List<int> terrain = new List<int>();
        subMeshes.Add(terrain);
        ListOfVector2 centerLine = paths.centerLine.Points;
        MeshUtility.AddStrip(vertices, uvs, terrain,
            PathUtility.Offset(centerLine, -halfWorldWidth, PathUtility.PathType.Open), 0f, 0f, left, 0f, 1f);
        MeshUtility.AddStrip(vertices, uvs, terrain,
            right, 0f, 0f, PathUtility.Offset(centerLine, halfWorldWidth, PathUtility.PathType.Open), 0f, 1f);

        MeshUtility.SetMesh(ground.Mesh, vertices, uvs, subMeshes.ToArray());
        section.State = Section.BuildState.MeshComplete;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// One sub-mesh of the lanes of either type, each a strip between its boundaries; returns its
    /// number, or -1 when the section has no such lane.
    /// </summary>
    private int AddLanes(Section section, List<Vector3> vertices, List<Vector2> uvs, List<List<int>> subMeshes,
        LaneBlueprint.Type type, LaneBlueprint.Type otherType)
    {
        List<LaneBlueprint> lanes = section.Blueprint.lanes;
        List<SectionPath> boundaries = section.paths.laneBoundaries;
        List<int> triangles = new List<int>();
        for (int i = 0; i < lanes.Count; ++i)
        {
            if (lanes[i].type == type || lanes[i].type == otherType)
            {
                MeshUtility.AddStrip(vertices, uvs, triangles, boundaries[i].Points, roadHeight, lanes[i].MinSpriteU,
                    boundaries[i + 1].Points, roadHeight, lanes[i].MaxSpriteU);
            }
        }
        if (triangles.Count == 0)
        {
            return -1;
        }
        subMeshes.Add(triangles);
        return subMeshes.Count - 1;
    }
    #endregion
}
