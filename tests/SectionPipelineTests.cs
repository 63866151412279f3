using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Belvivia;
using UnityEngine;
using Xunit;

public class SectionPipelineTests
{
    private static readonly Texture2D Atlas = new Texture2D(256, 16);

    private static LaneBlueprint Lane(LaneBlueprint.Type type, int atlasSlot, float width)
    {
        LaneBlueprint lane = ScriptableObject.CreateInstance<LaneBlueprint>();
        lane.type = type;
        lane.width = width;
        lane.sprite = Sprite.Create(Atlas, new Rect(64 * atlasSlot, 0, 64, 16), Vector2.zero);
        return lane;
    }

    // 200 long; lanes forward, centre line, oncoming: 4 + 1 + 4 wide.
    internal static SectionBlueprint Blueprint(float minExitRotation = 0f, float maxExitRotation = 0f)
    {
        SectionBlueprint blueprint = ScriptableObject.CreateInstance<SectionBlueprint>();
        blueprint.minExitRotation = minExitRotation;
        blueprint.maxExitRotation = maxExitRotation;
        blueprint.lanes.Add(Lane(LaneBlueprint.Type.Forward, 0, 4f));
        blueprint.lanes.Add(Lane(LaneBlueprint.Type.Center, 1, 1f));
        blueprint.lanes.Add(Lane(LaneBlueprint.Type.Oncoming, 2, 4f));
        return blueprint;
    }

    internal static World MakeWorld(bool withFence = false, bool withBuildings = false)
    {
        World world = ScriptableObject.CreateInstance<World>();
        if (withFence)
        {
            FenceBlueprint fence = ScriptableObject.CreateInstance<FenceBlueprint>();
            fence.height = 2f;
            fence.offset = 1f;
            world.FenceBlueprints.Add(fence);
        }
        if (withBuildings)
        {
            world.BuildingsBlueprint = ScriptableObject.CreateInstance<BuildingsBlueprint>();
        }
        return world;
    }

    // A section taken from a pool as TrackGenerator does, through the first stages in its order.
    private static Section Build(SectionBlueprint blueprint, World world, int stages = 6, int seed = 7)
    {
        Pool<Section> pool = new Pool<Section>(true);
        pool.InitFunc = (s) => s.Init();
        Section section = pool.Take();
        SectionBlueprintInstance blueprintInstance = new SectionBlueprintInstance();
        blueprintInstance.SetRandomSeed(seed);
        blueprintInstance.Init(world, blueprint);
        blueprint.Prepare(world);
        section.World = world;

        SectionGenerator nodes = new SectionGenerator();
        PathsGenerator paths = new PathsGenerator();
        GroundGenerator ground = new GroundGenerator();
        NPCGenerator npcs = new NPCGenerator();
        FenceGenerator fences = new FenceGenerator();
        EnvironmentGenerator environment = new EnvironmentGenerator();
        nodes.AddInputThing(blueprintInstance, section);
        paths.AddInputThing(section, section.paths);
        ground.AddInputThing(section, section.mesh);
        npcs.AddInputThing(section, section.NPCSetupPool);
        fences.AddInputThing(section, section.fenceMeshPool);
        environment.AddInputThing(section, section.buildingsMeshPool);
        IThingProcessor[] stagesInOrder = { nodes, paths, ground, npcs, fences, environment };
        for (int i = 0; i < stages; ++i)
        {
            Assert.True(stagesInOrder[i].Flush());
        }
        return section;
    }

    // Two signs on the road, between 50 and 150 along; the prefab is an inactive object.
    internal static ObjectBlueprint Sign()
    {
        GameObject prefab = new GameObject("Sign", typeof(TrackObject));
        prefab.SetActive(false);
        ObjectBlueprint sign = ScriptableObject.CreateInstance<ObjectBlueprint>();
        SetField(sign, "_prefab", prefab.GetComponent<TrackObject>());
        SetField(sign, "_location", ObjectBlueprint.LocationType.Track);
        SetField(sign, "_spawnRange", new MinMaxInt(2, 2));
        SetField(sign, "_distanceRange", new MinMaxFloat(50f, 150f));
        return sign;
    }

    // An empty scene with the TrackGenerator whose worldWidth (150) the generators read.
    private static void NewScene()
    {
        EngineLoop.UnloadScene();
        new GameObject("Track Generator").AddComponent<TrackGenerator>();
    }

    private static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void SectionGeneratorLaysNodesAlongAnArcTurningByTheExitRotation()
    {
        NewScene();
        Section section = Build(Blueprint(30f, 60f), MakeWorld(), 1);

        List<Vector2> nodes = section.TrackPath;
        Assert.Equal(Section.BuildState.NodesComplete, section.State);
        Assert.InRange(section.ExitRotation, 30f, 60f);
        Assert.Equal(11, nodes.Count);
        Assert.Equal(Vector2.zero, nodes[0]);
        for (int i = 1; i < nodes.Count; ++i)
        {
            // Chords of 20 long arcs turning at most 6 degrees each.
            Assert.InRange((nodes[i] - nodes[i - 1]).magnitude, 19.9f, 20.001f);
        }
        Vector3 exit = section.GetExitDirection();
        float heading = Mathf.Atan2(exit.x, exit.z) * Mathf.Rad2Deg;
        Assert.InRange(heading, section.ExitRotation - 3.1f, section.ExitRotation);
        Assert.Equal(nodes, Build(Blueprint(30f, 60f), MakeWorld(), 1).TrackPath);
        Assert.NotEqual(nodes, Build(Blueprint(30f, 60f), MakeWorld(), 1, 8).TrackPath);
    }

    [Fact]
    public void PathsGeneratorPutsTheEdgesAtHalfTheScaledRoadWidth()
    {
        NewScene();
        SectionBlueprint blueprint = Blueprint();
        blueprint.lanes[2].widthScale = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 2));
        Section section = Build(blueprint, MakeWorld(), 2);

        SectionPaths paths = section.paths;
        Assert.Equal(section.TrackPath, paths.centerLine.Points.values);
        int last = section.TrackPath.Count - 1;
        // 9 wide at the start, 4 + 1 + 8 at the end; the left edge on the left (-x).
        Assert.Equal(new[] { -4.5f, 4.5f, -6.5f, 6.5f }, new[] { paths.roadEdges[0].Points[0].x,
            paths.roadEdges[1].Points[0].x, paths.roadEdges[0].Points[last].x, paths.roadEdges[1].Points[last].x });
        Assert.Equal(-2.5f, paths.laneBoundaries[1].Points[last].x, 3);
    }

    private static float[] Us(Mesh mesh, int subMesh)
    {
        return mesh.GetTriangles(subMesh).Select(v => (float)Math.Round(mesh.uv[v].x, 3)).Distinct().OrderBy(u => u).ToArray();
    }

    [Fact]
    public void GroundGeneratorMakesTheSubMeshesWithEachLanesAtlasRange()
    {
        NewScene();
        Section section = Build(Blueprint(), MakeWorld(), 3);

        SectionMesh ground = section.mesh;
        Mesh mesh = ground.Mesh;
        Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { ground.roadSubMesh, ground.roadMarkingsSubMesh, ground.edgeSubMesh, ground.terrainSubMesh });
        Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f }, Us(mesh, ground.roadSubMesh));
        Assert.Equal(new[] { 0.25f, 0.5f }, Us(mesh, ground.roadMarkingsSubMesh));
        Assert.Equal(new[] { 0f, 0.2f }, mesh.GetTriangles(ground.edgeSubMesh).Select(v => (float)Math.Round(mesh.vertices[v].y, 3)).Distinct().OrderBy(y => y));
        Assert.Equal(75f, mesh.GetTriangles(ground.terrainSubMesh).Max(v => Mathf.Abs(mesh.vertices[v].x)), 3);

        SectionBlueprint noMarkings = Blueprint();
        noMarkings.lanes.RemoveAt(1);
        Assert.Equal(-1, Build(noMarkings, MakeWorld(), 3).mesh.roadMarkingsSubMesh);
    }

    [Fact]
    public void NPCGeneratorPlacesNPCsOnDrivingLanesOnly()
    {
        NewScene();
        SectionBlueprint blueprint = Blueprint();
        blueprint.minNPCs = 3;
        blueprint.maxNPCs = 6;
        List<NPCSetup> setups = Build(blueprint, MakeWorld(), 4).NPCSetups;

        Assert.InRange(setups.Count, 3, 6);
        Assert.All(setups, s => Assert.Contains(s.lane, new[] { 0, 2 }));
        Assert.All(setups, s => Assert.Equal(s.lane == 2, s.isOncoming));
        Assert.All(setups, s => Assert.InRange(s.distance, 0f, 200f));

        blueprint.lanes.RemoveAt(2);
        blueprint.lanes.RemoveAt(0);
        Assert.Empty(Build(blueprint, MakeWorld(), 4).NPCSetups);
    }

    [Fact]
    public void FenceGeneratorStandsAWallAndItsCollisionAlongEachEdge()
    {
        NewScene();
        Section section = Build(Blueprint(), MakeWorld(true), 5);

        Assert.Equal(2, section.fenceMeshPool.Active.Count);
        Assert.Equal(2, section.fenceCollision.Active.Count);
        Vector3[] left = section.fenceMeshPool.Active[0].vertices;
        Assert.All(left, v => Assert.Equal(-5.5f, v.x, 3));
        Assert.Equal(2f, left.Max(v => v.y), 3);
        Assert.All(section.fenceCollision.Active[1].vertices, v => Assert.Equal(5.5f, v.x, 3));

        Section unfenced = Build(Blueprint(), MakeWorld(), 5);
        Assert.Empty(unfenced.fenceMeshPool.Active.Concat(unfenced.fenceCollision.Active));
    }

    [Fact]
    public void EnvironmentGeneratorPlacesBuildingsBeyondTheFencesAndObjectsUnderFixedObjects()
    {
        NewScene();
        SectionBlueprint blueprint = Blueprint();
        blueprint.Objects.Add(Sign());
        Section section = Build(blueprint, MakeWorld(true, true));

        Assert.Equal(2, section.buildingsMeshPool.Active.Count);
        foreach (Mesh mesh in section.buildingsMeshPool.Active)
        {
            Assert.All(mesh.vertices, v => Assert.InRange(Mathf.Abs(v.x), 5.5f - 1e-3f, 75f + 1e-3f));
            Assert.All(mesh.vertices, v => Assert.InRange(v.z, 0f, 200f));
        }
        Transform fixedObjects = section.FixedObjects.transform;
        Assert.Equal(2, fixedObjects.childCount);
        for (int i = 0; i < 2; ++i)
        {
            Transform obj = fixedObjects.GetChild(i);
            Assert.NotNull(obj.GetComponent<TrackObject>());
            Assert.InRange(obj.localPosition.z, 50f, 150f);
            Assert.InRange(obj.localPosition.x, -4.5f, 4.5f);
            Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, obj.localRotation), 2);
        }

        Assert.Empty(Build(Blueprint(), MakeWorld(true)).buildingsMeshPool.Active);
    }

    [Fact]
    public void FlushReportsAndDropsAPairThatThrowsAndGoesOnWithTheRest()
    {
        NewScene();
        Section good = Build(Blueprint(), MakeWorld(), 1);
        Section broken = new Section();
        List<LogType> logs = new List<LogType>();
        Application.LogCallback onLog = (condition, stackTrace, type) => logs.Add(type);
        PathsGenerator generator = new PathsGenerator();
        List<Section> processed = new List<Section>();
        generator.sigThingProcessed += (section, paths) => processed.Add(section);
        generator.AddInputThing(broken, broken.paths);
        generator.AddInputThing(good, good.paths);
        Application.logMessageReceived += onLog;
        Assert.False(generator.Flush());
        Application.logMessageReceived -= onLog;

        Assert.Equal(new[] { LogType.Error }, logs);
        Assert.Equal(new[] { good }, processed);
        Assert.True(generator.Flush());
        Assert.Single(processed);
    }

    [Fact]
    public void UpdateProcessesOnlyBetweenStartAndStopAndResetDropsTheQueue()
    {
        NewScene();
        Section section = Build(Blueprint(), MakeWorld(), 1);
        PathsGenerator generator = new PathsGenerator();
        int processed = 0;
        generator.sigThingProcessed += (s, paths) => ++processed;
        generator.AddInputThing(section, section.paths);
        generator.Update();
        Assert.Equal(0, processed);
        generator.Start();
        generator.Update();
        Assert.Equal(1, processed);

        generator.AddInputThing(section, section.paths);
        generator.Stop();
        generator.Update();
        generator.Reset();
        Assert.True(generator.Flush());
        Assert.Equal(1, processed);
    }

    [Fact]
    public void MeshPoolClearEmptiesItsMeshesOrDestroysThemWhenUnused()
    {
        MeshPool kept = new MeshPool("Fence");
        MeshPool destroyed = new MeshPool("Buildings");
        destroyed.DestroyUnused = true;
        Mesh keptMesh = kept.Take();
        Mesh destroyedMesh = destroyed.Take();
        keptMesh.vertices = new[] { Vector3.one };
        kept.Clear();
        destroyed.Clear();

        Assert.Equal("Fence", keptMesh.name);
        Assert.Equal(0, keptMesh.vertexCount);
        Assert.Same(keptMesh, kept.Take());
        Assert.True(destroyedMesh == null);
        Assert.Empty(destroyed.Inactive);
    }

    [Fact]
    public void SimplePoolReusesADespawnedCopyAndDestroysWhatItDidNotSpawn()
    {
        EngineLoop.UnloadScene();
        GameObject prefab = new GameObject("Prefab");
        prefab.SetActive(false);
        GameObject parent = new GameObject("Parent");
        GameObject copy = SimplePool.Spawn(prefab, Vector3.one, Quaternion.identity);
        copy.transform.SetParent(parent.transform);
        SimplePool.Despawn(copy);

        Assert.False(copy.activeSelf);
        Assert.Null(copy.transform.parent);
        GameObject again = SimplePool.Spawn(prefab, Vector3.up, Quaternion.identity);
        Assert.Same(copy, again);
        Assert.True(again.activeSelf);
        Assert.Equal(Vector3.up, again.transform.position);

        SimplePool.Despawn(again);
        UnityEngine.Object.Destroy(again);
        Assert.True(SimplePool.Spawn(prefab, Vector3.zero, Quaternion.identity) != null);
        SimplePool.Despawn(parent);
        Assert.True(parent == null);
    }

    [Fact]
    public void MeshUtilitySpawnsPooledObjectsUnderTheParentThatClearReturns()
    {
        EngineLoop.UnloadScene();
        Transform parent = new GameObject("Section").transform;
        parent.position = new Vector3(10f, 0f, 0f);
        List<Mesh> meshes = new List<Mesh> { new Mesh(), new Mesh() };
        Material material = new Material(Shader.Find("Standard"));
        GameObjectPool pool = new GameObjectPool();
        MeshUtility.SpawnMeshRenderers(pool, meshes, material, parent, new List<float> { 100f });
        MeshUtility.SpawnMeshColliders(pool, meshes.Take(1).ToList(), parent);

        Assert.Equal(3, parent.childCount);
        for (int i = 0; i < 2; ++i)
        {
            GameObject obj = parent.GetChild(i).gameObject;
            Assert.True(obj.activeInHierarchy);
            Assert.Equal(parent.position, obj.transform.position);
            Assert.Same(meshes[i], obj.GetComponent<MeshFilter>().sharedMesh);
            Assert.Same(material, obj.GetComponent<MeshRenderer>().sharedMaterial);
            Assert.NotNull(obj.GetComponent<LODGroup>());
        }
        GameObject renderer = parent.GetChild(0).gameObject;
        MeshCollider collider = parent.GetChild(2).GetComponent<MeshCollider>();
        Assert.Same(meshes[0], collider.sharedMesh);

        pool.Clear();
        Assert.Equal(0, parent.childCount);
        Assert.All(pool.Inactive, obj => Assert.False(obj.activeSelf));
        Assert.Null(renderer.GetComponent<MeshFilter>().sharedMesh);
        Assert.Null(collider.sharedMesh);
    }
}
