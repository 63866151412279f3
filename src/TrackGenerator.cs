/*
 * Builds road sections through a chain of generators and keeps enough built track ahead of the
 * player. Each request takes a blueprint instance, from the build queue or from the pool, and
 * pairs it with a pooled Section. The section then passes through the section, paths, ground, NPC,
 * fence and environment generators, and each completion callback feeds the next until the section
 * is AllComplete. Each frame the player's track position decides when to request, display or
 * remove sections, and removed sections go back to the pool with their blueprint instances.
 * TearDownAndRebuild runs the same chain synchronously.
 */
#pragma warning disable 0414
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using DebugUtility = UnityEngine.Debug;
using Random = System.Random;

public class TrackGenerator : SingletonBehaviour<TrackGenerator>
{
    #region Types
    #endregion

    #region Constants
    #endregion

    #region Public Members
    public Track track;
	public Material roadMaterial;
	public Material terrainMaterial;
    public Material edgeMaterial;
	public PhysicMaterial roadPhysicMaterial;

    public int minLanes = 1;
    public int maxLanes = 4;

    [Header("Track Attributes")]
    public float worldWidth = 150.0f;
    public float sectionDistance = 200.0f;
    /// <summary>
    /// When less than this distance of track remains ahead of the player, another section is
    /// requested; a section is also displayed once its start lies within this distance ahead.
    /// </summary>
    public float buildMeshJITDistance = 100f;
    /// <summary>
    /// A built section is removed once the player is more than this distance past its end.
    /// </summary>
    public float purgeDistance = 100f;
    public float distanceBetweenNodes = 20f;
    #endregion

    #region Protected Members
    [SerializeField] protected SectionBlueprint defaultBlueprint;

    private VehicleProxy _vehicleProxy;
    [SerializeField] protected SectionGenerator _sectionGenerator = new SectionGenerator();
    [SerializeField] protected PathsGenerator _pathsGenerator = new PathsGenerator();
    [SerializeField] protected GroundGenerator _groundGenerator = new GroundGenerator();
    [SerializeField] protected NPCGenerator _npcGenerator = new NPCGenerator();
    [SerializeField] protected EnvironmentGenerator _environmentGenerator = new EnvironmentGenerator();
    [SerializeField] protected FenceGenerator _fenceGenerator = new FenceGenerator();
    [SerializeField] private World _defaultWorld;

    /// <summary>
    /// Generators in pipeline order; each gets Update every frame and Stop on destroy through the
    /// events below.
    /// </summary>
    protected List<IThingProcessor> _generators = new List<IThingProcessor>();
    /// <summary>
    /// Blueprint instances supplied from outside, used first in, first out, ahead of the pool.
    /// </summary>
    protected List<SectionBlueprintInstance> _buildQueue = new List<SectionBlueprintInstance>();
    protected Pool<SectionBlueprintInstance> _blueprintPool;
    protected Pool<Section> _sectionPool;

    /// <summary>
    /// _sectionsRequested counts sections handed to the section generator and _sectionsGenerated
    /// the ones it finished; DoUpdate requests only when the two match, so one section at a time is
    /// in the section generator.
    /// </summary>
    protected int _sectionsRequested = 0;
    protected int _sectionsGenerated = 0;
    protected int _groundsGenerated = 0;
    #endregion

    #region Private Members
    /// <summary>
    /// The fixed seed makes the sequence of per-section seeds the same each time this component is
    /// created.
    /// </summary>
    public Random _random = new Random(1768515945);

    /// <summary>
    /// Sections still to be requested; DoUpdate uses one per request and UpdateTrackMonitor adds
    /// one when track runs short.
    /// </summary>
    [SerializeField] protected int _sectionsRequired = 4;
    #endregion

    #region Events
    public event Action sigUpdate;
    public event Action sigDestroy;
    #endregion

    #region Properties
    public float RoadHeight { get { return _groundGenerator.roadHeight; } }
    public Pool<SectionBlueprintInstance> BlueprintPool { get { return _blueprintPool; } }
    #endregion

    #region Public Methods
    /// <summary>
    /// When set, it configures each pooled blueprint instance; otherwise the default world and
    /// blueprint are used.
    /// </summary>
    public ISectionBlueprintSupplier blueprintSupplier = null;

    #endregion

    #region Protected Methods
    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        // Returned blueprint instances drop their blueprint, and the section pool gets Init and
        // Clear callbacks, so pooled sections are reused rather than rebuilt.
        _blueprintPool = new Pool<SectionBlueprintInstance>(true);
        _blueprintPool.ClearFunc = (blueprintInstance) =>
        {
            blueprintInstance.Clear();
        };

        _sectionPool = new Pool<Section>(true);
        _sectionPool.InitFunc = (section) =>
        {
            section.Init();
        };
        _sectionPool.ClearFunc = (section) =>
        {
            section.Clear();
        };

        // The pipeline order comes from these callbacks, each of which hands the section to the
        // next generator.
        _sectionGenerator.distanceBetweenNodes = distanceBetweenNodes;
        _sectionGenerator.sigThingProcessed += OnSectionGenerated;
        _generators.Add(_sectionGenerator);

        _pathsGenerator.sigThingProcessed += OnPathsGenerated;
        _generators.Add(_pathsGenerator);

        _groundGenerator.sigThingProcessed += OnGroundGenerated;
        _generators.Add(_groundGenerator);

        _npcGenerator.sigThingProcessed += OnNPCsGenerated;
        _generators.Add(_npcGenerator);

        _fenceGenerator.sigThingProcessed += OnFencesGenerated;
        _generators.Add(_fenceGenerator);

        _environmentGenerator.sigThingProcessed += OnBuildingsGenerated;
        _generators.Add(_environmentGenerator);

        for (int i = 0; i < _generators.Count; ++i)
        {
            sigUpdate += _generators[i].Update;
            sigDestroy += _generators[i].Stop;
            _generators[i].Start();
        }

        // The player's VehicleProxy supplies the track position checked in LateUpdate.
        Player player = GameManager.Instance.player;
        VehiclePhysics vehiclePhysics = player.GetComponent<VehiclePhysics>();
        _vehicleProxy = vehiclePhysics.GetComponentInChildren<VehicleProxy>();

        // One time only registration
        WorldManager.sigWorldChanged += OnWorldChanged;
        track.sigSectionRemoved += OnTrackSectionRemoved;
    }

    // Update is called every frame, if the MonoBehaviour is enabled.
    void Update()
    {
        // Nothing generated yet means a fresh start, so the whole initial track is built in one
        // frame.
        if (_sectionsGenerated == 0)
        {
            TearDownAndRebuild(_sectionsRequired);
        }
    }


    /// <summary>
    /// LateUpdate is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void LateUpdate()
    {
        // Can't ignore this until Start() on this component has been called
        if(_vehicleProxy != null)
        {
            UpdateTrackMonitor(_vehicleProxy.TrackPosition);
        }

        DoUpdate();
    }

    void OnWorldChanged(World world)
    {
        _defaultWorld = world;
    }

    /// <summary>
    /// Discards all current sections and builds sectionsToBuild new ones synchronously, looping
    /// until none are left to request and every active section is AllComplete, then displays each
    /// from last to first.
    /// </summary>
    public void TearDownAndRebuild(int sectionsToBuild)
    {
        FlushGenerators();

        List<SectionInstance> instances = track.SectionInstances;
        // Walks from the end so that removals from the list leave the indexes still to be visited
        // unchanged.
        for (int i = instances.Count - 1; i >= 0; --i)
        {
            SectionInstance instance = instances[i];
            track.RemoveSectionInstance(instance);
        }
        _sectionPool.Clear();

        _sectionsRequired = sectionsToBuild;
        _sectionsRequested = 0;
        _sectionsGenerated = 0;
        _groundsGenerated = 0;
        do 
        {
            // Each pass requests at most one section and flushes every generator; a failed flush
            // logs an error and stops the rebuild.
            DoUpdate();
            bool flushGeneratorsSuccess = FlushGenerators();
            if(!flushGeneratorsSuccess)
            {
                DebugUtility.LogError("Error building sections!");
                break;
            }

         } while (_sectionsRequired > 0 || !AllSectionsComplete());

        // Doing this afterwards because the track length 
        // can't update until all the sections are generated
        instances = track.SectionInstances;
        for (int i = instances.Count - 1; i >= 0; --i)
        {
            // Doing this in reverse works better with the camera
            Section section = instances[i].Section;
            track.DisplaySection(section);
        }
    }

    /// <summary>
    /// Flushes and resets every generator even after one fails, because &amp;= on bools evaluates
    /// both sides; the result is false if any flush failed.
    /// </summary>
    private bool FlushGenerators()
    {
        bool success = true;
        for (int i = 0; i < _generators.Count; ++i)
        {
            success &= _generators[i].Flush();
            _generators[i].Reset();
        }

        return success;
    }

    private int GetCompleteSectionsCount()
    {
        int result = 0;
        for (int i = 0; i < _sectionPool.Active.Count;++i)
        {
            if(_sectionPool.Active[i].State == Section.BuildState.AllComplete)
            {
                ++result;
            }
        }
        return result;
    }

    private bool AllSectionsComplete()
    {
        bool result = true;
        for (int i = 0; i < _sectionPool.Active.Count; ++i)
        {
            if (_sectionPool.Active[i].State != Section.BuildState.AllComplete)
            {
                result = false;
                break;
            }
        }

        return result;
    }

    void DoUpdate()
    {
        sigUpdate();

        // A new request goes out only when sections are still required and every earlier request
        // has left the section generator.
        if (_sectionsRequired > 0 && _sectionsRequested == _sectionsGenerated)
        {
            SectionBlueprintInstance blueprintInstance = null;
            try
            {
                // Queued instances take priority; the pool is used only when the queue is empty.
                if (blueprintInstance == null && _buildQueue.Count > 0)
                {
                    blueprintInstance = _buildQueue[0];
                    _buildQueue.RemoveAt(0);
                }
                else
                {
                    // take instance from pool
                    blueprintInstance = _blueprintPool.Take();

                    // Seeds come from the fixed-seed generator, so a given request order produces
                    // the same sections.
                    int seed = _random.Next();
                    blueprintInstance.SetRandomSeed(seed);

                    // Configure the instance
                    if (blueprintSupplier != null)
                    {
                        blueprintSupplier.NextSectionBlueprint(blueprintInstance);
                    }
                    else
                    {
                        blueprintInstance.Init(_defaultWorld, defaultBlueprint);
                    }
                }

                EnqueueSectionBlueprint(blueprintInstance);
                ++_sectionsRequested;
            }
            catch (Exception ex)
            {
                DebugUtility.LogErrorFormat("Error requesting track section: {0}", ex.ToString());
            }
            // A request that threw is dropped, not counted as requested, so the next one can go out.
            --_sectionsRequired;
        }
    }
    
    void OnDestroy()
    {
        if (sigDestroy != null)
            sigDestroy();
    }

    void OnPlayerVehicleProxyChanged(VehicleProxy vehicleProxy)
    {
        _vehicleProxy = vehicleProxy;
    }

    /// <summary>
    /// Pairs the instance with a pooled Section, prepares its blueprint's lanes and hands both to
    /// the section generator, which starts that section's pipeline.
    /// </summary>
    public void EnqueueSectionBlueprint(SectionBlueprintInstance blueprintInstance)
    {
        Section section = _sectionPool.Take();
        blueprintInstance.Blueprint.Prepare(blueprintInstance.World);

        section.World = blueprintInstance.World;

        _sectionGenerator.AddInputThing(blueprintInstance, section);
    }

    public void ClearQueue()
    {
        _buildQueue.Clear();
    }

    /// <summary>
    /// Instances are appended in list order, and DoUpdate takes them from the front.
    /// </summary>
    public void EnqueueSectionBlueprints(List<SectionBlueprintInstance> blueprintInstances)
    {
        for (int i = 0; i < blueprintInstances.Count; ++i)
        {
            _buildQueue.Add(blueprintInstances[i]);
        }
    }

    /// <summary>
    /// Extends the track when little of it remains ahead, removes sections the player is far past
    /// and displays those coming into range. Example with buildMeshJITDistance 100: at a track
    /// length of 500 and a player distance of 420 only 80 remains, so one section is requested once
    /// every requested section has its ground.
    /// </summary>
    public void UpdateTrackMonitor(TrackPosition position)
    {
        float trackDistance = track.TrackDistance;
        float playerDistance = position.distance;
        
        // JIT Thresholds
        if(_groundsGenerated == _sectionsRequested && trackDistance - playerDistance < buildMeshJITDistance)
        {
            // Waiting for every requested ground stops this from adding a section each frame while
            // one is still being built.
            ++_sectionsRequired;
        }

        List<SectionInstance> instances = track.SectionInstances;
        for (int i = instances.Count - 1; i >= 0; --i)
        {
            SectionInstance instance = instances[i];
            Section section = instance.Section;

            // You should only remove instances that are done building
            if(section.State != Section.BuildState.AllComplete)
            {
                continue;
            }

            // Remove sections
            float sectionStart = track.GetStartDistanceForSection(instance);
            float sectionEnd = sectionStart + instance.Distance;
            // With purgeDistance 100, a section that starts at 0 and is 200 long is removed once
            // the player passes 300.
            if (sectionEnd + purgeDistance < playerDistance)
            {
                track.RemoveSectionInstance(instance);
            }
            // Enable the visual parts
            else if (!instance.DisplayEnabled && sectionStart < playerDistance + buildMeshJITDistance)
            {
                // Reached only for sections that are kept; one starting at 400 is displayed once
                // the player passes 300.
                track.DisplaySection(section);
            }
        }
    }

    public void OnTrackSectionRemoved(Section section)
    {
        // The Section class doesn't handle its SectionBlueprintInstance returning
        // This is to avoid the section relying on the generator.
        if (_blueprintPool.Active.Contains(section.BlueprintInstance))
        {
            // Any instance not active in this pool is left alone; the section itself is always
            // returned.
            _blueprintPool.Return(section.BlueprintInstance);
        }

        _sectionPool.Return(section);
    }

    private void OnSectionGenerated(SectionBlueprintInstance blueprintInstance, Section section)
    {
        _pathsGenerator.AddInputThing(section, section.paths);
        // Counted here, after the section generator finishes, which lets DoUpdate send the next
        // request.
        ++_sectionsGenerated;
    }

    private void OnPathsGenerated(Section section, SectionPaths paths)
    {
        // The section joins the track once its paths exist, before its ground mesh is built.
        track.AddSection(section);
        _groundGenerator.AddInputThing(section, section.mesh);
    }

    private void OnGroundGenerated(Section section, SectionMesh ground)
    {
        _npcGenerator.AddInputThing(section, section.NPCSetupPool);
        ++_groundsGenerated;
    }

    private void OnNPCsGenerated(Section section, Pool<NPCSetup> npcPool)
    {
        _fenceGenerator.AddInputThing(section, section.fenceMeshPool);
    }

    private void OnFencesGenerated(Section section, MeshPool fenceMeshPool)
    {
        _environmentGenerator.AddInputThing(section, section.buildingsMeshPool);
    }
    
    private void OnBuildingsGenerated(Section section, MeshPool buildingsMeshPool)
    {
        // The environment generator is the last stage, so only from here on can the section be
        // displayed or purged by the monitor.
        section.State = Section.BuildState.AllComplete;
    }

    #endregion

    #region Private Methods
    #endregion
}
