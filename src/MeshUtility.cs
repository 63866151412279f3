using System.Collections.Generic;
using UnityEngine;

namespace Belvivia
{
    /// <summary>
    /// Builds the strip meshes of a section and shows pooled meshes under a parent.
    /// </summary>
    public static class MeshUtility
    {
        #region Public Methods
        /// <summary>
        /// For each mesh, a pooled object under parent showing it with the material. Each LOD
        /// distance adds a LOD of that object's renderer, shown while the object spans more than
        /// 1 / distance of the screen's height.
        /// </summary>
        public static void SpawnMeshRenderers(GameObjectPool pool, List<Mesh> meshes, Material material, Transform parent, List<float> lodDistances)
        {
            for (int i = 0; i < meshes.Count; ++i)
            {
                GameObject obj = TakeChild(pool, parent);
                GetOrAddComponent<MeshFilter>(obj).sharedMesh = meshes[i];
                MeshRenderer renderer = GetOrAddComponent<MeshRenderer>(obj);
                renderer.sharedMaterial = material;
                if (lodDistances.Count > 0)
                {
                    LOD[] lods = new LOD[lodDistances.Count];
                    for (int l = 0; l < lods.Length; ++l)
                    {
                        lods[l] = new LOD(1f / lodDistances[l], new Renderer[] { renderer });
                    }
                    GetOrAddComponent<LODGroup>(obj).SetLODs(lods);
                }
            }
        }

        public static void SpawnMeshColliders(GameObjectPool pool, List<Mesh> meshes, Transform parent)
        {
            for (int i = 0; i < meshes.Count; ++i)
            {
                GetOrAddComponent<MeshCollider>(TakeChild(pool, parent)).sharedMesh = meshes[i];
            }
        }

        /// <summary>
        /// Adds quads between paths a and b, which have as many points: a's at aHeight with u = aU,
        /// b's at bHeight with u = bU, v the distance along a. Their front faces the way of
        /// Cross(along a, from a to b): up when b lies right of a, and to the right of a's way when
        /// b lies below a.
        /// </summary>
        public static void AddStrip(List<Vector3> vertices, List<Vector2> uvs, List<int> triangles,
            List<Vector2> a, float aHeight, float aU, List<Vector2> b, float bHeight, float bU)
        {
            List<float> distances;
            Handy.GetDistancesBetweenPositions2D(a, out distances);
            for (int i = 0; i < a.Count; ++i)
            {
                if (i > 0)
                {
                    int previous = vertices.Count - 2;
                    triangles.AddRange(new int[] { previous, previous + 2, previous + 1, previous + 1, previous + 2, previous + 3 });
                }
                vertices.Add(Handy.Vector2DToVector3D(a[i], aHeight));
                vertices.Add(Handy.Vector2DToVector3D(b[i], bHeight));
                uvs.Add(new Vector2(aU, distances[i]));
                uvs.Add(new Vector2(bU, distances[i]));
            }
        }

        /// <summary>
        /// Replaces the mesh's data with the vertices, uvs and one sub-mesh per triangle list.
        /// </summary>
        public static void SetMesh(Mesh mesh, List<Vector3> vertices, List<Vector2> uvs, params List<int>[] subMeshes)
        {
            mesh.Clear();
            mesh.SetVertices(vertices);
            mesh.SetUVs(0, uvs);
            mesh.subMeshCount = subMeshes.Length;
            for (int i = 0; i < subMeshes.Length; ++i)
            {
                mesh.SetTriangles(subMeshes[i], i);
            }
            mesh.RecalculateNormals();
        }
        #endregion

        #region Private Methods
        private static GameObject TakeChild(GameObjectPool pool, Transform parent)
        {
            GameObject obj = pool.Take();
            obj.transform.SetParent(parent, false);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            obj.SetActive(true);
            return obj;
        }

        private static T GetOrAddComponent<T>(GameObject obj) where T : Component
        {
            T component = obj.GetComponent<T>();
            if (component == null)
            {
                component = obj.AddComponent<T>();
            }
            return component;
        }
        #endregion
    }
}
