/*
 * Holds everything built for one chunk of road: the 2D track path in local space, the derived
 * paths, the road mesh, the fence and building mesh pools, pooled NPC setups and a hidden
 * container for fixed objects. Init must run before Clear, because Clear uses the objects Init
 * creates; TrackGenerator's pool calls both, so one Section is reused across many chunks. Bounds
 * and the exit position and direction are read from the track path, and the next chunk attaches at
 * this chunk's end.
 */
#pragma warning disable 0414
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using System.Runtime.CompilerServices;
using Belvivia;

using DebugUtility = UnityEngine.Debug;

// Sections are atomic chunks of the road
[Serializable]
public class Section
{
    #region Types
    /// <summary>
    /// Clear resets a section to Empty and the last pipeline callback sets AllComplete;
    /// TrackGenerator treats only AllComplete as finished.
    /// </summary>
    public enum BuildState
    {
        Empty,
        NodesComplete,
        PathsComplete,
        MeshComplete,
        EnvironmentComplete,
        FencesComplete,
        AllComplete,
    }
    #endregion

    #region Constants
    #endregion

    #region Public Members
    public List<Vector2> _trackPath = new List<Vector2>();

    public SectionPaths paths = new SectionPaths();

    public SectionMesh mesh = new SectionMesh();

    public MeshPool fenceMeshPool = new MeshPool("Fence");
    public MeshPool fenceCollision = new MeshPool("FenceCollision");
    public MeshPool buildingsMeshPool = new MeshPool("Buildings");
    #endregion

    #region Protected Members
    [SerializeField] private BuildState _state;
    #endregion

    #region Private Members
    public SectionBlueprintInstance _blueprintInstance;

    private GameObject _fixedObjects;

    // NPCs
    private Pool<NPCSetup> _npcSetupPool;

    [SerializeField] private World _world;
    [SerializeField] private float _exitRotation;

    [SerializeField] private Bounds2D _bounds = new Bounds2D();
    #endregion

    #region Events
    #endregion

    #region Properties
    public BuildState State { get { return _state; } set { _state = value; } }
    public SectionBlueprintInstance BlueprintInstance { get { return _blueprintInstance; } set { _blueprintInstance = value; } }
    public SectionBlueprint Blueprint { get { return _blueprintInstance.Blueprint; } }

    public Bounds2D Bounds { get { return _bounds; } }

    public List<Vector2> TrackPath { get { return _trackPath; } }

    public GameObject FixedObjects { get { return _fixedObjects; } }

    public Pool<NPCSetup> NPCSetupPool { get { return _npcSetupPool; } }
    public List<NPCSetup> NPCSetups { get { return _npcSetupPool.Active; } }

    public World World {  get { return _world; } set { _world = value; } }
    public float ExitRotation {  get { return _exitRotation; } set { _exitRotation = value; } }
    #endregion

    #region Public Methods
    public void Init()
    {
        mesh.Init();

        // Created inactive and unparented; SectionInstance.EnableDisplay parents it and switches
        // it on, and Clear detaches it again.
        _fixedObjects = new GameObject("Fixed Objects");
        _fixedObjects.SetActive(false);

        fenceMeshPool.DestroyUnused = true;
        fenceCollision.DestroyUnused = true;
        buildingsMeshPool.DestroyUnused = true;

        _npcSetupPool = new Pool<NPCSetup>(true);
    }

    public void Clear()
    {
        // Walks the children from last to first so indexes stay valid if despawning detaches a
        // child.
        for(int i = _fixedObjects.transform.childCount - 1; i >= 0;--i)
        {
            GameObject child = _fixedObjects.transform.GetChild(i).gameObject;
            SimplePool.Despawn(child);
        }
        // Detaches the container from whichever instance displayed it and hides it until the next
        // display.
        ClearGameObject(_fixedObjects);

        _npcSetupPool.Clear();

        fenceMeshPool.Clear();
        fenceCollision.Clear();
        buildingsMeshPool.Clear();

        _trackPath.Clear();
        paths.Clear();
        mesh.Clear();

        State = BuildState.Empty;

        // Bounds are zeroed so a reused section carries nothing over from its previous chunk.
        _bounds.center = Vector2.zero;
        _bounds.size = Vector2.zero;
    }

    private void ClearGameObject(GameObject gameObject)
    {
        gameObject.transform.SetParent(null);
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.SetActive(false);
    }

    private Vector2 GetLastNode()
    {
        // An empty path yields the origin, so an unbuilt section reports its exit at the local
        // origin.
        if (_trackPath.Count > 0)
            return _trackPath[_trackPath.Count - 1];
        return Vector2.zero;
    }
    #endregion

    #region Protected Methods
    #endregion

    #region Private Methods

    public void UpdateBounds()
    {
        // Only the size is reset; the first point then sets the center and later points grow the
        // box. With an empty path the old center stays and the size is zero.
        _bounds.size = Vector2.zero;
        for (int i = 0; i < _trackPath.Count; ++i)
        {
            Vector2 pathPoint = _trackPath[i];

            if (i == 0)
            {
                _bounds.center = pathPoint;
            }
            else
            {
                _bounds.Encapsulate(pathPoint);
            }
        }
    }

    public Vector3 GetExitPosition()
    {
        return Handy.Vector2DToVector3D(GetLastNode());
    }

    /// <summary>
    /// Direction of the last path segment in local space, at unit length; two identical last points
    /// give a zero vector.
    /// </summary>
    public Vector3 GetExitDirection()
    {
        if (_trackPath.Count <= 1)
        {
            UnityEngine.Debug.Log("SOMETHING BAD HAPPENED");
        }
        Vector3 point1 = Handy.Vector2DToVector3D(_trackPath[_trackPath.Count - 2]);
        Vector3 point2 = Handy.Vector2DToVector3D(_trackPath[_trackPath.Count - 1]);
        return (point2 - point1).normalized;
    }
    #endregion
}
