using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of prefabs kept for reuse: Despawn hides a copy that Spawn made, and Spawn shows it again.
/// </summary>
public static class SimplePool
{
    #region Private Members
    private static Dictionary<GameObject, GameObject> _prefabOfCopy = new Dictionary<GameObject, GameObject>();
    private static Dictionary<GameObject, List<GameObject>> _despawnedCopies = new Dictionary<GameObject, List<GameObject>>();
    #endregion

    #region Public Methods
    /// <summary>
    /// A despawned copy of the prefab that still exists, or else a new one, placed and activated.
    /// </summary>
    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        GameObject copy = null;
        List<GameObject> despawned;
        if (_despawnedCopies.TryGetValue(prefab, out despawned))
        {
            while (copy == null && despawned.Count > 0)
            {
                copy = despawned[despawned.Count - 1];
                despawned.RemoveAt(despawned.Count - 1);
            }
        }
        if (copy == null)
        {
            copy = Object.Instantiate(prefab);
            _prefabOfCopy[copy] = prefab;
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.SetActive(true);
        return copy;
    }

    /// <summary>
    /// Deactivates and unparents a copy that Spawn made, for reuse; destroys any other object.
    /// </summary>
    public static void Despawn(GameObject obj)
    {
        GameObject prefab;
        if (!_prefabOfCopy.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }
        obj.SetActive(false);
        obj.transform.SetParent(null);
        List<GameObject> despawned;
        if (!_despawnedCopies.TryGetValue(prefab, out despawned))
        {
            despawned = new List<GameObject>();
            _despawnedCopies[prefab] = despawned;
        }
        despawned.Add(obj);
    }
    #endregion
}
