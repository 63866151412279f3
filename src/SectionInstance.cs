/*
 * Places a built Section in the world and shows it. It keeps a world-space copy of the section's
 * track path and a world-space 2D box around that path and both road edges, and recomputes both
 * from the transform whenever the section changes or the object moves. EnableDisplay needs a fully
 * built section and the components cached in OnEnable: it assigns the mesh, textures and collider,
 * takes over the section's fixed objects, spawns NPCs and fence and building renderers, then marks
 * the instance displayed. Clear undoes this so the component can be reused.
 */
#pragma warning disable 0414
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using Belvivia;
using DebugUtility = UnityEngine.Debug;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class SectionInstance : MonoBehaviour
{
    #region Types
    public class PathHit
    {
        #region Public Members
        public float alpha;
        public float distance;
        public Vector3 point;
        #endregion

        #region Properties
        #endregion
    }
    #endregion 

    #region Constants
    #endregion

    #region Public Members
    public Material fenceMaterial;
    public Material buildingMaterial;
    #endregion

    #region Protected Members
    /// <summary>
    /// Distance cache for _trackPath; it is always cleared together with the path, so Distance
    /// reads distances for the current points.
    /// </summary>
    private PathUtility.Cache _trackPathCache = new PathUtility.Cache();

    [SerializeField] private Section _section;
    /// <summary>
    /// World-space copy of Section.TrackPath, rebuilt by UpdateTrackPath.
    /// </summary>
    [HideInInspector]
    [SerializeField] private ListOfVector2 _trackPath = new ListOfVector2();
    #endregion

    #region Private Members
    private bool _displayEnabled = false;

    [HideInInspector]
    [SerializeField] private MeshCollider _meshCollider;

    [HideInInspector]
    [SerializeField] private MeshFilter _meshFilter;

    [HideInInspector]
    [SerializeField] private MeshRenderer _meshRenderer;
    
    /// <summary>
    /// Sets textures on this renderer alone and leaves the shared material unchanged.
    /// </summary>
    private MaterialPropertyBlock _matPropBlock;
    private GameObjectPool _gameObjectPool = new GameObjectPool();
    [SerializeField] private Bounds2D _bounds = new Bounds2D();

    [SerializeField] private List<float> _fenceLODDistances = new List<float>();
    [SerializeField] private List<float> _buildingLODDistances = new List<float>();
    #endregion

    #region Properties
    public Section Section { get { return _section; } set { SetSection(value); } }
    public ListOfVector2 TrackPath { get { return _trackPath; } }
    public PathUtility.Cache TrackPathCache { get { return _trackPathCache; } }

    public float Distance
    {
        get
        {
            
            // Recomputed through the cache on every read; the second-to-last accumulated entry is
            // returned, or 0 when there are fewer than two entries.
            List<float> distances = PathUtility.GenerateAccumulatedDistances(_trackPath, _trackPathCache);
            if (distances.Count > 1)
            {
                return distances[distances.Count-2];
            }
            return 0;
        }
    }
    public Bounds2D Bounds { get { return _bounds; } }



    public bool DisplayEnabled { get { return _displayEnabled; } }
    #endregion

    #region Unity Methods
    /// <summary>
    /// OnEnable called either when script instance is being loaded or re-enabled. Useful for initialization. 
    /// See:MonoBehaviour.Awake.
    /// </summary>
    void OnEnable()
    {
        InitProperties();
    }
    #endregion

    #region Public Methods

    private void InitProperties()
    {
        if (_meshCollider == null)
            _meshCollider = GetComponent<MeshCollider>();
        if (_meshFilter == null)
            _meshFilter = GetComponent<MeshFilter>();
        if (_meshRenderer == null)
            _meshRenderer = GetComponent<MeshRenderer>();

        if (_matPropBlock == null)
            _matPropBlock = new MaterialPropertyBlock();
    }

    public void Clear()
    {
        _section = null;
        // Drops the displayed mesh; the Mesh object belongs to the section's SectionMesh and stays
        // alive.
        _meshFilter.mesh = null;
        if (_meshCollider != null)
        {
            _meshCollider.sharedMesh = null;
        }
        _trackPath.Clear();
        _trackPathCache.Clear();
        _gameObjectPool.Clear();

        // After the pooled objects are returned, every inactive one should be switched off, and
        // any that is still active is logged as an error.
        for(int i = 0; i < _gameObjectPool.Inactive.Count; ++i)
        {
            if (_gameObjectPool.Inactive[i].activeSelf)
            {
                DebugUtility.LogError("SectionInstance Clear() failed " + _gameObjectPool.Inactive[i] + " still active");
            }
        }
        _displayEnabled = false;
    }

    public void OnTranslate(Vector3 delta)
    {
        // Recomputes from the current transform instead of shifting cached points by delta.
        UpdateTrackPath();
        UpdateBounds();
    }
    
    public void SetSection(Section section)
    {
        // Same, nothing to do
        if (_section == section)
            return;

        _section = section;

        // Clearing here also resets the mesh, pools and display flag, and sets _section to null
        // again.
        if (section == null)
            Clear();

        // Bounds are not refreshed here; EnableDisplay or OnTranslate refreshes them.
        UpdateTrackPath();
    }
    
    public void UpdateBounds()
    {
        if (_section != null)
        {
            // The first track point resets the box, then every later point and each point of both
            // road edges grows it, so the box spans the road's full width.
            for (int i = 0; i < _section.TrackPath.Count; ++i)
            {
                Vector3 pathPoint = Handy.Vector2DToVector3D(_section.TrackPath[i]);
                pathPoint = transform.TransformPoint(pathPoint);
                Vector2 pathPoint2D = Handy.Vector3DToVector2D(pathPoint);

                if (i == 0)
                {
                    _bounds.center = pathPoint2D;
                    _bounds.size = Vector2.zero;
                }
                else
                {
                    _bounds.Encapsulate(pathPoint2D);
                }
            }

            for(int edgeIndex = 0; edgeIndex < 2; ++edgeIndex)
            {
                for(int i = 0; i < _section.paths.roadEdges[edgeIndex].Points.Count; ++i)
                {
                    Vector3 edgePoint = Handy.Vector2DToVector3D(_section.paths.roadEdges[edgeIndex].Points[i]);
                    edgePoint = transform.TransformPoint(edgePoint);
                    Vector2 edgePoint2D = Handy.Vector3DToVector2D(edgePoint);
                    _bounds.Encapsulate(edgePoint2D);
                }
            }
        }
        else
        {
            _bounds.center = Vector2.zero;
            _bounds.size = Vector2.zero;
        }
    }
    
    public void EnableDisplay()
    {
        // The mesh is assigned, not copied, so rebuilding the section's mesh changes what is
        // shown.
        _meshFilter.mesh = _section.mesh.Mesh;

        // Reading the block first keeps any other values already set on this renderer.
        _meshRenderer.GetPropertyBlock(_matPropBlock);

        _matPropBlock.SetTexture("_MainTex", _section.World.TrackTexture);
        _matPropBlock.SetTexture("_TerrainTex", _section.World.TerrainTexture);

        _meshRenderer.SetPropertyBlock(_matPropBlock);
        
        if (_meshCollider != null)
        {
            _meshCollider.sharedMesh = _section.mesh.Mesh;
        }
        
        // SetParent with false keeps the local values, which are then zeroed so the fixed objects
        // line up with this instance.
        _section.FixedObjects.transform.SetParent(transform, false);
        _section.FixedObjects.transform.localPosition = Vector3.zero;
        _section.FixedObjects.transform.localRotation = Quaternion.identity;
        _section.FixedObjects.SetActive(true);

        // NPC distances are per section, so each one is offset by where this section starts: a
        // start of 400 and a setup distance of 35 place the NPC at 435.
        float trackDistance = Track.Instance.GetStartDistanceForSection(this);

        // Spawn NPCs
        for (int i = 0; i < _section.NPCSetups.Count; ++i)
        {
            NPCSetup setup = _section.NPCSetups[i];
            VehicleProxy proxy = NPCManager.Instance.SpawnNPC();
            // SpawnNPC can return null, and then that setup is skipped.
            if (proxy != null)
            {
                proxy.name = "NPC "+name;
                proxy.Distance = trackDistance + setup.distance;
                proxy.Lane = setup.lane;
                proxy.StatsInstance.topSpeedXP = 0;
            }
        }

        // Each active mesh in the pools becomes a pooled child object; Clear releases these
        // through _gameObjectPool.
        Belvivia.MeshUtility.SpawnMeshRenderers(_gameObjectPool,
            _section.fenceMeshPool.Active, fenceMaterial, transform, _fenceLODDistances);
        Belvivia.MeshUtility.SpawnMeshRenderers(_gameObjectPool,
            _section.buildingsMeshPool.Active, buildingMaterial, transform, _buildingLODDistances);

        Belvivia.MeshUtility.SpawnMeshColliders(_gameObjectPool,
            _section.fenceCollision.Active, transform);

        UpdateBounds();

        // UpdateTrackMonitor checks this flag before it asks the track to display the section.
        _displayEnabled = true;
    }

    private void UpdateTrackPath()
    {
        // The cache is cleared first because its distances belong to the old points.
        _trackPathCache.Clear();
        _trackPath.Clear();
        if (_section != null)
        {
            for (int i = 0; i < _section.TrackPath.Count; ++i)
            {
                Vector3 pathPoint = Handy.Vector2DToVector3D(_section.TrackPath[i]);
                pathPoint = transform.TransformPoint(pathPoint);
                Vector2 pathPoint2D = Handy.Vector3DToVector2D(pathPoint);

                _trackPath.Add(pathPoint2D);
            }
        }
    }


    /// <summary>
    /// Attaches this instance at the end of other: other's exit point and exit direction, both in
    /// other's local space, are moved to world space, and this transform is placed at that point
    /// and faces that direction.
    /// </summary>
    public void TranslateToOtherSectionExit(SectionInstance other)
    {
        Vector3 otherExitPosition = other.transform.TransformPoint(other.Section.GetExitPosition());
        Vector3 delta = otherExitPosition - transform.position;
        transform.position = otherExitPosition;
        // Only the facing is set; LookRotation uses world up, so any roll of other is not carried
        // over.
        transform.rotation = Quaternion.LookRotation(other.transform.TransformDirection(other.Section.GetExitDirection()));

        OnTranslate(delta);
    }

    public Vector3 GetNearestPointOnPath(Vector3 position, SectionPaths.PathType pathType)
    {
        // Works in local space: projects onto each path of the type as an open path, keeps the
        // closest point, then converts back to world space.
        Vector2 position2D = Handy.Vector3DToVector2D(transform.InverseTransformPoint(position));
        // The center line is the default; the road edge and lane boundary types select their own
        // path lists instead.
        IList<SectionPath> sampledPaths = new[] { _section.paths.centerLine };
        if (pathType == SectionPaths.PathType.RoadEdge) sampledPaths = _section.paths.roadEdges;
        else if (pathType == SectionPaths.PathType.LaneBoundary) sampledPaths = _section.paths.laneBoundaries;
        Vector2 closestPoint = Vector2.zero;
        for (int i = 0; i < sampledPaths.Count; ++i)
        {
            Vector2 point = PathUtility.GetNearestLinearPoint(position2D, sampledPaths[i].Points, PathUtility.PathType.Open);
            // The first path always seeds the result; later paths replace it only when strictly
            // closer, so a tie keeps the earlier path's point.
            if (i == 0 || (point - position2D).magnitude < (closestPoint - position2D).magnitude) closestPoint = point;
        }
        return transform.TransformPoint(Handy.Vector2DToVector3D(closestPoint));
    }
    #endregion

    #region Private Methods
    #endregion

    #region Callbacks
    #endregion
}
