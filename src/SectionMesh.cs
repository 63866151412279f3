/*
 * Owns one dynamic Mesh that is reused for every build of its section, plus the sub-mesh index of
 * each surface kind. Init must run before Clear, which empties the mesh and sets every index to -1
 * until a generator fills them.
 */
using System;
using UnityEngine;

[Serializable]
public class SectionMesh
{
    #region Types
    #endregion

    #region Constants
    #endregion

    #region Public Members
    public int roadSubMesh;
    public int terrainSubMesh;
    public int roadMarkingsSubMesh;
    public int edgeSubMesh;
    #endregion

    #region Protected Members
    #endregion

    #region Private Members
    [HideInInspector]
    [SerializeField] private Mesh _mesh;
    #endregion

    #region Events
    #endregion

    #region Properties
    public Mesh Mesh { get { return _mesh; } }
    #endregion

    #region Public Methods
    public void Init()
    {
        _mesh = new Mesh();
        _mesh.name = "SectionMesh";
        _mesh.MarkDynamic();
    }

    public void Clear()
    {
        _mesh.Clear();
        roadSubMesh = -1;
        terrainSubMesh = -1;
        roadMarkingsSubMesh = -1;
        edgeSubMesh = -1;
    }
    #endregion

    #region Protected Methods
    #endregion

    #region Private Methods
    #endregion
}
