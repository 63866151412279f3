using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns NPC vehicles up to a limit and despawns those left behind the start of the track, and
/// all of them when the track is emptied.
/// </summary>
public class NPCManager : SingletonBehaviour<NPCManager>
{
    #region Private Members
    [SerializeField] private VehicleProxy _npcPrefab;
    [SerializeField] private int _maxNPCs = 16;

    private List<VehicleProxy> _npcs = new List<VehicleProxy>();
    #endregion

    #region Properties
    public List<VehicleProxy> NPCs { get { return _npcs; } }
    #endregion

    #region Unity Methods
    void Start()
    {
        Track.Instance.sigSectionRemoved += OnTrackSectionRemoved;
    }

    void Update()
    {
        List<SectionInstance> instances = Track.Instance.SectionInstances;
        if (instances.Count == 0)
        {
            return;
        }

        float trackStart = Track.Instance.GetStartDistanceForSection(instances[0]);
        for (int i = _npcs.Count - 1; i >= 0; --i)
        {
            if (_npcs[i].Distance < trackStart)
            {
                SimplePool.Despawn(_npcs[i].gameObject);
                _npcs.RemoveAt(i);
            }
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Null when there is no prefab or the limit of live NPCs is reached.
    /// </summary>
    public VehicleProxy SpawnNPC()
    {
        if (_npcPrefab == null || _npcs.Count >= _maxNPCs)
        {
            return null;
        }

        VehicleProxy npc = SimplePool.Spawn(_npcPrefab.gameObject, Vector3.zero, Quaternion.identity).GetComponent<VehicleProxy>();
        _npcs.Add(npc);
        return npc;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// An emptied track starts again at 0, so every NPC placed on the old one is despawned.
    /// </summary>
    private void OnTrackSectionRemoved(Section section)
    {
        if (Track.Instance.SectionInstances.Count > 0)
        {
            return;
        }

        for (int i = 0; i < _npcs.Count; ++i)
        {
            SimplePool.Despawn(_npcs[i].gameObject);
        }
        _npcs.Clear();
    }
    #endregion
}
