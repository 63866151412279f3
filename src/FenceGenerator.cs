using System;
using System.Collections.Generic;
using Belvivia;
using UnityEngine;

/// <summary>
/// Stands one of the world's fences, drawn at random, along both road edges, facing the road: a
/// mesh of each wall in the given pool and the same in the section's fenceCollision.
/// </summary>
[Serializable]
public class FenceGenerator : ThingProcessor<Section, MeshPool>
{
    #region Protected Methods
    protected override void Process(Section section, MeshPool fenceMeshPool)
    {
        List<FenceBlueprint> fences = section.BlueprintInstance.FenceBlueprints;
        if (fences.Count > 0)
        {
            FenceBlueprint fence = fences[section.BlueprintInstance.Random.Next(fences.Count)];
            for (int side = 0; side < 2; ++side)
            {
                float outward = side == 0 ? -fence.offset : fence.offset;
                ListOfVector2 path = PathUtility.Offset(section.paths.roadEdges[side].Points, outward, PathUtility.PathType.Open);
                List<Vector3> vertices = new List<Vector3>();
                List<Vector2> uvs = new List<Vector2>();
                List<int> triangles = new List<int>();
                // The top runs first on the left, so that each wall faces the road.
                float firstHeight = side == 0 ? fence.height : 0f;
                MeshUtility.AddStrip(vertices, uvs, triangles, path, firstHeight, 0f, path, fence.height - firstHeight, 1f);
                MeshUtility.SetMesh(fenceMeshPool.Take(), vertices, uvs, triangles);
                MeshUtility.SetMesh(section.fenceCollision.Take(), vertices, uvs, triangles);
            }
        }
        section.State = Section.BuildState.FencesComplete;
    }
    #endregion
}
