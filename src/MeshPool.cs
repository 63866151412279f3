using System;
using UnityEngine;

/// <summary>
/// Meshes for reuse, each named after the pool. Clear empties them, or destroys them when
/// DestroyUnused is set.
/// </summary>
[Serializable]
public class MeshPool : Pool<Mesh>
{
    #region Properties
    public bool DestroyUnused { get; set; }
    #endregion

    #region Public Methods
    public MeshPool(string name) : base(false)
    {
        InitFunc = (mesh) => mesh.name = name;
        ClearFunc = (mesh) => mesh.Clear();
    }

    public override void Clear()
    {
        base.Clear();
        if (DestroyUnused)
        {
            for (int i = 0; i < Inactive.Count; ++i)
            {
                UnityEngine.Object.Destroy(Inactive[i]);
            }
            Inactive.Clear();
        }
    }
    #endregion
}
