using System;
using UnityEngine;

/// <summary>
/// Game objects for reuse. A returned object is hidden, unparented and shows no mesh.
/// </summary>
[Serializable]
public class GameObjectPool : Pool<GameObject>
{
    #region Public Methods
    public GameObjectPool() : base(false)
    {
        ClearFunc = (gameObject) =>
        {
            gameObject.SetActive(false);
            gameObject.transform.SetParent(null);
            MeshFilter filter = gameObject.GetComponent<MeshFilter>();
            if (filter != null)
            {
                filter.sharedMesh = null;
            }
            MeshCollider meshCollider = gameObject.GetComponent<MeshCollider>();
            if (meshCollider != null)
            {
                meshCollider.sharedMesh = null;
            }
        };
    }
    #endregion
}
