using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places sections end to end, shows them and drops them. Distances run along the whole track,
/// counting the sections already removed from its front.
/// </summary>
public class Track : SingletonBehaviour<Track>
{
    #region Private Members
    /// <summary>
    /// Carries a SectionInstance with the fence and building materials.
    /// </summary>
    [SerializeField] private SectionInstance _sectionPrefab;

    private List<SectionInstance> _sectionInstances = new List<SectionInstance>();
    private float _removedDistance;
    #endregion

    #region Events
    public event Action<Section> sigSectionRemoved;
    #endregion

    #region Properties
    public List<SectionInstance> SectionInstances { get { return _sectionInstances; } }
    public float TrackDistance { get { return GetStartDistanceForSection(null); } }
    #endregion

    #region Public Methods
    /// <summary>
    /// The first section starts at the track's own transform, each next one at the previous exit.
    /// </summary>
    public void AddSection(Section section)
    {
        GameObject sectionObject = SimplePool.Spawn(_sectionPrefab.gameObject, transform.position, transform.rotation);
        SectionInstance instance = sectionObject.GetComponent<SectionInstance>();
        instance.Section = section;
        if (_sectionInstances.Count > 0)
        {
            instance.TranslateToOtherSectionExit(_sectionInstances[_sectionInstances.Count - 1]);
        }
        _sectionInstances.Add(instance);
    }

    /// <summary>
    /// Gives the renderer TrackGenerator's materials by the built mesh's sub-mesh numbers, then
    /// enables the instance's display.
    /// </summary>
    public void DisplaySection(Section section)
    {
        SectionInstance instance = _sectionInstances.Find(i => i.Section == section);
        if (instance == null || instance.DisplayEnabled)
        {
            return;
        }

        TrackGenerator generator = TrackGenerator.Instance;
        SectionMesh mesh = section.mesh;
        Material[] materials = new Material[mesh.Mesh.subMeshCount];
        SetMaterial(materials, mesh.roadSubMesh, generator.roadMaterial);
        SetMaterial(materials, mesh.roadMarkingsSubMesh, generator.roadMaterial);
        SetMaterial(materials, mesh.terrainSubMesh, generator.terrainMaterial);
        SetMaterial(materials, mesh.edgeSubMesh, generator.edgeMaterial);
        instance.GetComponent<MeshRenderer>().sharedMaterials = materials;

        MeshCollider meshCollider = instance.GetComponent<MeshCollider>();
        if (meshCollider != null)
        {
            meshCollider.sharedMaterial = generator.roadPhysicMaterial;
        }

        instance.EnableDisplay();
    }

    public void RemoveSectionInstance(SectionInstance instance)
    {
        int index = _sectionInstances.IndexOf(instance);
        if (index == 0)
        {
            _removedDistance += instance.Distance;
        }
        _sectionInstances.RemoveAt(index);
        if (_sectionInstances.Count == 0)
        {
            _removedDistance = 0f;
        }

        if (sigSectionRemoved != null)
        {
            sigSectionRemoved(instance.Section);
        }

        instance.Section = null;
        SimplePool.Despawn(instance.gameObject);
    }

    /// <summary>
    /// Null gives the distance at the end of the last section.
    /// </summary>
    public float GetStartDistanceForSection(SectionInstance instance)
    {
        float distance = _removedDistance;
        for (int i = 0; i < _sectionInstances.Count && _sectionInstances[i] != instance; ++i)
        {
            distance += _sectionInstances[i].Distance;
        }
        return distance;
    }

    /// <summary>
    /// Where a distance along the track and a lane lie: the section, how far into it, and the
    /// world point at the lane's centre. Distances off the track's ends are held to its ends.
    /// </summary>
    public TrackPosition GetTrackPosition(float distance, int lane)
    {
        TrackPosition position = new TrackPosition();
        position.distance = distance;
        if (_sectionInstances.Count == 0)
        {
            return position;
        }

        float start = _removedDistance;
        int ix = 0;
        while (ix < _sectionInstances.Count - 1 && distance >= start + _sectionInstances[ix].Distance)
        {
            start += _sectionInstances[ix].Distance;
            ++ix;
        }

        SectionInstance instance = _sectionInstances[ix];
        float sectionDistance = instance.Distance;
        position.trackIx = ix;
        position.trackDistance = Mathf.Clamp(distance - start, 0f, sectionDistance);
        position.trackAlpha = sectionDistance > 0f ? position.trackDistance / sectionDistance : 0f;
        position.offset = GetLaneOffset(instance.Section.Blueprint, lane, position.trackAlpha);

        Vector2 point = PathUtility.PointAtDistance(instance.TrackPath, position.trackDistance, PathUtility.PathType.Open, instance.TrackPathCache);
        Vector2 tangent = PathUtility.TangentAtDistance(instance.TrackPath, position.trackDistance, PathUtility.PathType.Open, instance.TrackPathCache);
        position.position = Handy.Vector2DToVector3D(point + tangent * position.offset, TrackGenerator.Instance.RoadHeight);
        return position;
    }
    #endregion

    #region Private Methods
    private static void SetMaterial(Material[] materials, int subMesh, Material material)
    {
        if (subMesh >= 0)
        {
            materials[subMesh] = material;
        }
    }

    /// <summary>
    /// Lanes lie side by side, left to right, centred on the centre line; the offset is positive
    /// to the right.
    /// </summary>
    private static float GetLaneOffset(SectionBlueprint blueprint, int lane, float alpha)
    {
        float left = 0f;
        float total = 0f;
        for (int i = 0; i < blueprint.lanes.Count; ++i)
        {
            float width = blueprint.lanes[i].width * blueprint.lanes[i].widthScale.Evaluate(alpha);
            if (i < lane)
            {
                left += width;
            }
            else if (i == lane)
            {
                left += width * 0.5f;
            }
            total += width;
        }
        return left - total * 0.5f;
    }
    #endregion
}
