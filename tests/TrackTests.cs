/*
 * Runs the track generation pipeline through whole engine frames and checks the sections, meshes,
 * materials, NPCs and pooled blueprint instances it produces. Each test builds its own scene with
 * MakeScene, which creates objects inactive, writes their private serialized fields by reflection,
 * then activates them. Tests simulate driving by stepping the player proxy's Distance and running
 * one frame per step, so building, display and purging all react to distance as they would in
 * play. MakeScene unloads the previous scene first because singletons such as NPCManager.Instance
 * and WorldManager are static.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TrackTests
{
    private TrackGenerator _generator;
    private Track _track;
    private VehicleProxy _player;
    private SectionInstance _sectionPrefab;
    /// <summary>
    /// xUnit creates a new TrackTests for each test, so these initializers give every test its own
    /// world and default blueprint, which MakeScene then changes in place.
    /// </summary>
    private World _world = SectionPipelineTests.MakeWorld(true, true);
    private SectionBlueprint _blueprint = SectionPipelineTests.Blueprint(-30f, 30f);

    // The scene as the editor holds it; each object's serialized fields set before it wakes.
    private void MakeScene(int maxNPCs = 16)
    {
        // Unloading first keeps objects from an earlier test out of this test's frames.
        EngineLoop.UnloadScene();
        // Every section gets 1 or 2 NPC setups, so four sections need at least 4 NPCs. That is
        // more than the limit of 3 used in the limit test, and at most 8, which stays under the
        // default limit of 16.
        _blueprint.minNPCs = 1;
        _blueprint.maxNPCs = 2;
        _blueprint.Objects.Add(SectionPipelineTests.Sign());
        _world.TrackTexture = new Texture2D(8, 8);
        _world.TerrainTexture = new Texture2D(8, 8);

        // The prefab stays inactive and serves only as the template that Track copies through its
        // private _sectionPrefab field.
        _sectionPrefab = Make<SectionInstance>("Section", false);
        // Each built instance's collider is expected to carry the generator's roadPhysicMaterial.
        _sectionPrefab.gameObject.AddComponent<MeshCollider>();
        _sectionPrefab.fenceMaterial = new Material(Shader.Find("Fence"));
        _sectionPrefab.buildingMaterial = new Material(Shader.Find("Building"));
        _track = Make<Track>("Track", true, "_sectionPrefab", _sectionPrefab);
        Make<NPCManager>("NPCs", true, "_npcPrefab", Make<VehicleProxy>("NPC", false), "_maxNPCs", maxNPCs);

        Player player = Make<Player>("Player", true);
        player.gameObject.AddComponent<VehiclePhysics>();
        // Tests move this child proxy by setting its Distance and Lane directly rather than
        // through VehiclePhysics.
        _player = new GameObject("Proxy").AddComponent<VehicleProxy>();
        _player.transform.SetParent(player.transform);
        Make<GameManager>("Game", true).player = player;

        // The generator is activated after Track, NPCManager and GameManager exist. Its public
        // track and material fields are set after it wakes but before any test runs a frame.
        _generator = Make<TrackGenerator>("Track Generator", true, "defaultBlueprint", _blueprint, "_defaultWorld", _world);
        _generator.track = _track;
        _generator.roadMaterial = new Material(Shader.Find("Road"));
        _generator.terrainMaterial = new Material(Shader.Find("Terrain"));
        _generator.edgeMaterial = new Material(Shader.Find("Edge"));
        _generator.roadPhysicMaterial = new PhysicMaterial("Road");
    }

    /// <summary>
    /// Adds T to a deactivated object so each (name, value) pair in fields is written before
    /// activation wakes the component. Fields must come in pairs. GetField finds only non-public
    /// fields declared on T itself, and an unknown name makes GetField return null, so SetValue
    /// throws.
    /// </summary>
    private static T Make<T>(string name, bool active, params object[] fields) where T : Component
    {
        GameObject obj = new GameObject(name);
        // Deactivating before AddComponent stops the component from waking until its fields are
        // written.
        obj.SetActive(false);
        T component = obj.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        // Passing false leaves the object as an inactive template, as with the section and NPC
        // prefabs.
        obj.SetActive(active);
        return component;
    }

    /// <summary>
    /// Steps from the proxy's current Distance in 10-unit steps up to and including 'to', running
    /// one frame per step. For example, Drive(350) from 0 sets 0, 10, …, 350, which is 36 frames.
    /// If Distance already exceeds 'to', no frame runs.
    /// </summary>
    private void Drive(float to)
    {
        for (float distance = _player.Distance; distance <= to; distance += 10f)
        {
            _player.Distance = distance;
            EngineLoop.RunFrame();
        }
    }

    /// <summary>
    /// Gives one start distance per section instance, in track order.
    /// </summary>
    private List<float> StartDistances()
    {
        return _track.SectionInstances.Select(i => _track.GetStartDistanceForSection(i)).ToList();
    }

    [Fact]
    public void FirstFrameBuildsFourSectionsEndToEndAndDisplaysThem()
    {
        MakeScene();
        // A single frame must be enough to build and display four sections starting at distance
        // zero.
        EngineLoop.RunFrame();

        List<SectionInstance> instances = _track.SectionInstances;
        Assert.Equal(4, instances.Count);
        Assert.Equal(0f, _track.GetStartDistanceForSection(instances[0]));
        List<float> npcDistances = NPCManager.Instance.NPCs.Select(n => n.Distance).ToList();
        for (int i = 0; i < 4; ++i)
        {
            SectionInstance instance = instances[i];
            Section section = instance.Section;
            Assert.Equal(Section.BuildState.AllComplete, section.State);
            Assert.Same(_blueprint, section.Blueprint);
            Assert.True(instance.DisplayEnabled);
            if (i > 0)
            {
                // Each path must start within 1e-3 of where the previous one ends. Each start
                // distance must equal the previous start plus the previous section's length.
                Vector2 previousExit = instances[i - 1].TrackPath[instances[i - 1].TrackPath.Count - 1];
                Assert.True((instance.TrackPath[0] - previousExit).magnitude < 1e-3f);
                Assert.Equal(_track.GetStartDistanceForSection(instances[i - 1]) + instances[i - 1].Distance, _track.GetStartDistanceForSection(instance), 3);
            }

            // The sub-mesh indices choose which renderer slot holds the road material and which
            // holds the terrain material.
            Assert.Same(section.mesh.Mesh, instance.GetComponent<MeshFilter>().sharedMesh);
            Material[] materials = instance.GetComponent<MeshRenderer>().sharedMaterials;
            Assert.Same(_generator.roadMaterial, materials[section.mesh.roadSubMesh]);
            Assert.Same(_generator.terrainMaterial, materials[section.mesh.terrainSubMesh]);
            Assert.Same(_generator.roadPhysicMaterial, instance.GetComponent<MeshCollider>().sharedMaterial);
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            instance.GetComponent<MeshRenderer>().GetPropertyBlock(block);
            // Textures come from the world through a property block, not through the shared
            // materials.
            Assert.Same(_world.TrackTexture, block.GetTexture("_MainTex"));
            Assert.Same(_world.TerrainTexture, block.GetTexture("_TerrainTex"));

            Assert.Same(instance.transform, section.FixedObjects.transform.parent);
            Assert.True(section.FixedObjects.activeInHierarchy);
            Assert.NotEqual(0, section.FixedObjects.transform.childCount);
            float start = _track.GetStartDistanceForSection(instance);
            // Every NPC setup must have produced an NPC at the section's start plus the setup's
            // offset.
            Assert.All(section.NPCSetups, s => Assert.Contains(start + s.distance, npcDistances));

            // Child renderers only, leaving out the instance's own road renderer. The collider
            // count below includes the instance's own collider, because GetComponentsInChildren
            // also searches the object itself.
            MeshRenderer[] renderers = instance.GetComponentsInChildren<MeshRenderer>().Where(r => r.transform != instance.transform).ToArray();
            Assert.Equal(2, renderers.Count(r => r.sharedMaterial == _sectionPrefab.fenceMaterial));
            Assert.Equal(2, renderers.Count(r => r.sharedMaterial == _sectionPrefab.buildingMaterial));
            Assert.Equal(3, instance.GetComponentsInChildren<MeshCollider>().Length);
        }
        // With the limit at 16 no placement is skipped, so there is one NPC per setup.
        Assert.Equal(instances.Sum(i => i.Section.NPCSetups.Count), npcDistances.Count);
    }

    [Fact]
    public void DrivingRequestsDisplaysAndPurgesSections()
    {
        MakeScene();
        EngineLoop.RunFrame();
        List<SectionInstance> first = _track.SectionInstances.ToList();
        List<Section> sections = first.Select(i => i.Section).ToList();
        List<SectionBlueprintInstance> blueprints = sections.Select(s => s.BlueprintInstance).ToList();
        List<float> starts = StartDistances();

        // lastEnd is where the fourth section ends.
        float lastEnd = starts[3] + first[3].Distance;
        // Stopping 10 short of the JIT threshold adds no new section, because TrackDistance still
        // equals lastEnd. The first two sections are still purged: they are emptied, the first
        // instance loses its Section, and its blueprint instance goes back to the pool.
        Drive(lastEnd - _generator.buildMeshJITDistance - 10f);
        Assert.Equal(lastEnd, _track.TrackDistance, 3);
        Assert.Equal(first.Skip(2), _track.SectionInstances);
        Assert.All(sections.Take(2), s => Assert.Equal(Section.BuildState.Empty, s.State));
        Assert.Null(first[0].Section);
        Assert.Contains(blueprints[0], _generator.BlueprintPool.Inactive);

        // Passing the threshold by 40 appends one section at lastEnd. first[3] keeps its start
        // distance, so purging does not shift the starts of the remaining sections.
        Drive(lastEnd - _generator.buildMeshJITDistance + 40f);
        SectionInstance added = _track.SectionInstances.Last();
        Assert.Equal(new[] { first[3], added }, _track.SectionInstances);
        Assert.True(added.DisplayEnabled);
        Assert.Equal(lastEnd, _track.GetStartDistanceForSection(added), 3);
        Assert.Equal(starts[3], _track.GetStartDistanceForSection(first[3]), 3);
        _player.Lane = 2;
        TrackPosition position = _player.TrackPosition;
        // trackIx counts from the first remaining section, so first[3] is index 0 and
        // trackDistance is measured from its start.
        Assert.Equal(0, position.trackIx);
        Assert.Equal(_player.Distance - starts[3], position.trackDistance, 3);
        // Lanes 4, 1 and 4 wide: the third lane's middle lies 2.5 right of the centre line.
        Assert.Equal(2.5f, position.offset, 3);
        Vector2 centre = PathUtility.PointAtDistance(first[3].TrackPath, position.trackDistance, PathUtility.PathType.Open);
        Assert.Equal(2.5f, (Handy.Vector3DToVector2D(_player.transform.position) - centre).magnitude, 3);
    }

    [Fact]
    public void QueuedBlueprintInstancesAreBuiltFirstAndClearQueueDropsThem()
    {
        MakeScene();
        // A 45-degree turn, so the checks below can tell queued sections from default ones by
        // ExitRotation.
        SectionBlueprint turn = SectionPipelineTests.Blueprint(45f, 45f);
        List<SectionBlueprintInstance> queued = new List<SectionBlueprintInstance>();
        for (int i = 0; i < 2; ++i)
        {
            queued.Add(new SectionBlueprintInstance());
            queued[i].Init(_world, turn);
        }
        // The two queued instances fill the first two sections; the remaining sections fall back
        // to the default blueprint.
        _generator.EnqueueSectionBlueprints(queued);
        EngineLoop.RunFrame();

        List<Section> sections = _track.SectionInstances.Select(i => i.Section).ToList();
        Assert.Equal(queued, sections.Take(2).Select(s => s.BlueprintInstance));
        Assert.All(sections.Take(2), s => Assert.Equal(45f, s.ExitRotation));
        Assert.All(sections.Skip(2), s => Assert.Same(_blueprint, s.Blueprint));

        _generator.EnqueueSectionBlueprints(queued);
        // After ClearQueue, the rebuilt first section uses the default blueprint, which shows the
        // queued pair was dropped.
        _generator.ClearQueue();
        _generator.TearDownAndRebuild(1);
        Assert.Same(_blueprint, _track.SectionInstances[0].Section.Blueprint);
    }

    [Fact]
    public void SupplierInTheSceneConfiguresSectionsAndFollowsTheWorld()
    {
        MakeScene();
        List<SectionBlueprint> turns = new List<SectionBlueprint> { SectionPipelineTests.Blueprint(45f, 45f), SectionPipelineTests.Blueprint(-45f, -45f) };
        Make<SectionBlueprintSupplier>("Supplier", true, "_world", _world, "_blueprints", turns);
        // Seeding the generator makes the supplier's choices reproducible, so the seed sequence
        // below can replay them.
        _generator._random = new System.Random(5);
        EngineLoop.RunFrame();

        // Each choice is the first draw of the instance's Random, seeded from the generator's.
        System.Random seeds = new System.Random(5);
        Assert.All(_track.SectionInstances, i => Assert.Same(turns[new System.Random(seeds.Next()).Next(2)], i.Section.Blueprint));
        // With seed 5 both turns appear, so the check above cannot pass with a single blueprint.
        Assert.Equal(2, _track.SectionInstances.Select(i => i.Section.Blueprint).Distinct().Count());

        World desert = SectionPipelineTests.MakeWorld();
        // The supplier picks up the new world, and sections built after the rebuild carry it.
        WorldManager.SetWorld(desert);
        _generator.TearDownAndRebuild(1);
        Assert.Same(desert, _track.SectionInstances[0].Section.World);
        Assert.Contains(_track.SectionInstances[0].Section.Blueprint, turns);

        // A request the supplier fails (it has no blueprints) is dropped; later ones still go out.
        List<SectionBlueprint> kept = turns.ToList();
        // The supplier holds this same list object, so clearing and refilling it here changes the
        // supplier's choices directly.
        turns.Clear();
        // Placing the player at the track's end prompts a request in this frame while the supplier
        // has nothing to give.
        _player.Distance = _track.TrackDistance;
        EngineLoop.RunFrame();
        turns.AddRange(kept);
        float distance = _track.TrackDistance;
        Drive(distance + 20f);
        Assert.True(_track.TrackDistance > distance);
    }

    [Fact]
    public void WorldChangeReachesSectionsRequestedAfterIt()
    {
        MakeScene();
        EngineLoop.RunFrame();
        World desert = SectionPipelineTests.MakeWorld();
        // A distinct texture lets the property-block check tell desert apart from the test's
        // default world.
        desert.TrackTexture = new Texture2D(4, 4);
        WorldManager.SetWorld(desert);
        // Only sections requested after SetWorld see the new world, so the rebuild is what brings
        // desert into section 0.
        _generator.TearDownAndRebuild(1);

        SectionInstance instance = _track.SectionInstances[0];
        Assert.Same(desert, instance.Section.World);
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        instance.GetComponent<MeshRenderer>().GetPropertyBlock(block);
        Assert.Same(desert.TrackTexture, block.GetTexture("_MainTex"));
    }

    [Fact]
    public void TearDownAndRebuildReturnsTheOldSectionsAndBuildsFromZero()
    {
        MakeScene();
        // Driving to 350 purges the early sections, so the first remaining start distance is above
        // zero before the rebuild.
        Drive(350f);
        int removed = 0;
        // The handler is subscribed after driving, so it counts only the rebuild's removals, which
        // must be one per old instance.
        _track.sigSectionRemoved += (section) => ++removed;
        int oldCount = _track.SectionInstances.Count;
        int pooled = _generator.BlueprintPool.Active.Count + _generator.BlueprintPool.Inactive.Count;
        Assert.True(_track.GetStartDistanceForSection(_track.SectionInstances[0]) > 0f);
        _generator.TearDownAndRebuild(2);

        Assert.Equal(oldCount, removed);
        Assert.Equal(2, _track.SectionInstances.Count);
        Assert.Equal(0f, _track.GetStartDistanceForSection(_track.SectionInstances[0]));
        Assert.Equal(2, _generator.BlueprintPool.Active.Count);
        // The active and inactive counts together stay at the old total, so both new blueprint
        // instances come from the pool without it growing.
        Assert.Equal(pooled - 2, _generator.BlueprintPool.Inactive.Count);

        // Only the new sections' NPCs stay live, each on the new road.
        List<float> expected = _track.SectionInstances.SelectMany(i => i.Section.NPCSetups.Select(s => _track.GetStartDistanceForSection(i) + s.distance)).ToList();
        Assert.Equal(expected.OrderBy(d => d), NPCManager.Instance.NPCs.Select(n => n.Distance).OrderBy(d => d));
        // Each NPC must sit exactly where the track places its distance and lane.
        Assert.All(NPCManager.Instance.NPCs, n => Assert.Equal(_track.GetTrackPosition(n.Distance, n.Lane).position, n.transform.position));
    }

    [Fact]
    public void NearestPointOnPathIsOnThePlacedPathOfTheGivenType()
    {
        MakeScene();
        EngineLoop.RunFrame();
        SectionInstance instance = _track.SectionInstances[2];
        ListOfVector2 path = instance.TrackPath;
        Vector2 node = path[4];
        // The vector at index 4 serves as the sideways offset. A query point 3 units to that side
        // must map back onto node 4 within 0.05.
        Vector2 side = PathUtility.GenerateTangents(path, PathUtility.PathType.Open)[4];

        Vector3 nearest = instance.GetNearestPointOnPath(Handy.Vector2DToVector3D(node + side * 3f, 1f), SectionPaths.PathType.CenterLine);
        Assert.True((nearest - Handy.Vector2DToVector3D(node)).magnitude < 0.05f);

        // Beside the road's right edge, the nearest road edge point is that edge's own.
        Vector3 edge = instance.transform.TransformPoint(Handy.Vector2DToVector3D(instance.Section.paths.roadEdges[1].Points[4]));
        nearest = instance.GetNearestPointOnPath(Handy.Vector2DToVector3D(node + side * 3f, 1f), SectionPaths.PathType.RoadEdge);
        Assert.True((nearest - edge).magnitude < 0.05f);
    }

    [Fact]
    public void NPCManagerSkipsPlacementsAtItsLimitAndDespawnsNPCsBehindTheTrack()
    {
        MakeScene(3);
        EngineLoop.RunFrame();
        List<VehicleProxy> npcs = NPCManager.Instance.NPCs.ToList();
        // Exactly 3 NPCs are spawned although the setups number more than 3, so placements beyond
        // the limit are skipped.
        Assert.Equal(3, npcs.Count);
        Assert.True(_track.SectionInstances.Sum(i => i.Section.NPCSetups.Count) > 3);

        // Driving purgeDistance plus 20 past the track's current end leaves the original sections
        // behind, so their NPCs must be despawned.
        Drive(_track.TrackDistance + _generator.purgeDistance + 20f);
        float trackStart = _track.GetStartDistanceForSection(_track.SectionInstances[0]);
        // A despawned NPC is either still in the pool or spawned again further on.
        Assert.All(npcs, n => Assert.True(!n.gameObject.activeSelf || n.Distance >= trackStart));
        // Every live NPC lies at or after the start of the first remaining section.
        Assert.All(NPCManager.Instance.NPCs, n => Assert.True(n.Distance >= trackStart));
    }
}
