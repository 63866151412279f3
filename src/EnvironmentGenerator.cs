using System;
using System.Collections.Generic;
using Belvivia;
using UnityEngine;

/// <summary>
/// Lines both sides of the section with box buildings, beyond the fences and within half the
/// world width of the centre line, and places the blueprint's objects under section.FixedObjects.
/// </summary>
[Serializable]
public class EnvironmentGenerator : ThingProcessor<Section, MeshPool>
{
    #region Protected Methods
    protected override void Process(Section section, MeshPool buildingsMeshPool)
    {
        SectionBlueprintInstance blueprintInstance = section.BlueprintInstance;
        ListOfVector2 centerLine = section.paths.centerLine.Points;
        PathUtility.Cache cache = new PathUtility.Cache();
        float length = PathUtility.GenerateTotalDistance(centerLine, PathUtility.PathType.Open, cache);

        float maxHalfWidth = 0f;
        for (int i = 0; i < centerLine.Count; ++i)
        {
            maxHalfWidth = Mathf.Max(maxHalfWidth, HalfWidth(section.paths, i));
        }
        float fenceOffset = 0f;
        for (int i = 0; i < blueprintInstance.FenceBlueprints.Count; ++i)
        {
            fenceOffset = Mathf.Max(fenceOffset, blueprintInstance.FenceBlueprints[i].offset);
        }
        float inner = maxHalfWidth + fenceOffset;

        BuildingsBlueprint buildings = blueprintInstance.BuildingsBlueprint;
        if (buildings != null)
        {
            float halfWorldWidth = TrackGenerator.Instance.worldWidth / 2f;
            for (int side = -1; side <= 1; side += 2)
            {
                List<Vector3> vertices = new List<Vector3>();
                List<Vector2> uvs = new List<Vector2>();
                List<int> triangles = new List<int>();
                for (float start = buildings.gap.Draw(blueprintInstance.Random); start < length && inner < halfWorldWidth;)
                {
                    float end = Mathf.Min(start + buildings.length.Draw(blueprintInstance.Random), length);
                    float outer = Mathf.Min(inner + buildings.depth.Draw(blueprintInstance.Random), halfWorldWidth);
                    float height = buildings.height.Draw(blueprintInstance.Random);
                    // Offsets from left to right, so that every box is wound the same way.
                    float leftOffset = side < 0 ? -outer : inner;
                    float rightOffset = side < 0 ? -inner : outer;
                    ListOfVector2 footprint = new ListOfVector2();
                    footprint.Add(PointBeside(centerLine, cache, start, leftOffset));
                    footprint.Add(PointBeside(centerLine, cache, end, leftOffset));
                    footprint.Add(PointBeside(centerLine, cache, end, rightOffset));
                    footprint.Add(PointBeside(centerLine, cache, start, rightOffset));
                    footprint.Add(footprint[0]);
                    MeshUtility.AddStrip(vertices, uvs, triangles, footprint, 0f, 0f, footprint, height, 1f);
                    MeshUtility.AddStrip(vertices, uvs, triangles, new List<Vector2> { footprint[0], footprint[1] }, height, 0f,
                        new List<Vector2> { footprint[3], footprint[2] }, height, 1f);
                    start = end + buildings.gap.Draw(blueprintInstance.Random);
                }
                if (triangles.Count > 0)
                {
                    MeshUtility.SetMesh(buildingsMeshPool.Take(), vertices, uvs, triangles);
                }
            }
        }

        PlaceObjects(section, centerLine, cache, length, inner);
        section.State = Section.BuildState.EnvironmentComplete;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Each object at a distance along the centre line: on it (Center), across the road (Track),
    /// or on either side between the road edge and the buildings (Terrain); facing along the road.
    /// </summary>
    private static void PlaceObjects(Section section, ListOfVector2 centerLine, PathUtility.Cache cache, float length, float inner)
    {
        System.Random random = section.BlueprintInstance.Random;
        List<ObjectBlueprint> objects = section.Blueprint.Objects;
        for (int i = 0; i < objects.Count; ++i)
        {
            ObjectBlueprint blueprint = objects[i];
            int count = blueprint.SpawnRange.Draw(random);
            for (int n = 0; n < count; ++n)
            {
                float distance = Mathf.Clamp(blueprint.DistanceRange.Draw(random), 0f, length);
                float t;
                int ix = PathUtility.IndexAtDistance(centerLine, distance, PathUtility.PathType.Open, out t, cache);
                float halfWidth = Mathf.Lerp(HalfWidth(section.paths, ix), HalfWidth(section.paths, ix + 1), t);
                float offset = 0f;
                if (blueprint.Location == ObjectBlueprint.LocationType.Track)
                {
                    offset = new MinMaxFloat(-halfWidth, halfWidth).Draw(random);
                }
                else if (blueprint.Location == ObjectBlueprint.LocationType.Terrain)
                {
                    offset = new MinMaxFloat(halfWidth, inner).Draw(random) * (random.Next(2) == 0 ? -1f : 1f);
                }
                Vector3 position = Handy.Vector2DToVector3D(PointBeside(centerLine, cache, distance, offset));
                Quaternion rotation = PathUtility.RotationAtDistance(centerLine, distance, PathUtility.PathType.Open, cache);
                GameObject obj = SimplePool.Spawn(blueprint.Prefab.gameObject, position, rotation);
                obj.transform.SetParent(section.FixedObjects.transform, false);
            }
        }
    }

    private static float HalfWidth(SectionPaths paths, int ix)
    {
        return (paths.roadEdges[1].Points[ix] - paths.roadEdges[0].Points[ix]).magnitude / 2f;
    }

    /// <summary>
    /// The point at distance along the centre line, moved offset to its right.
    /// </summary>
    private static Vector2 PointBeside(ListOfVector2 centerLine, PathUtility.Cache cache, float distance, float offset)
    {
        return PathUtility.PointAtDistance(centerLine, distance, PathUtility.PathType.Open, cache)
            + PathUtility.TangentAtDistance(centerLine, distance, PathUtility.PathType.Open, cache) * offset;
    }
    #endregion
}
