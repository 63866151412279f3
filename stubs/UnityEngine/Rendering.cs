// Stand-in for the Unity engine's API (UnityEngine): Mesh, textures, sprites, materials, shaders,
// renderers and LOD groups. Nothing is drawn: they keep what the game reads back (Mesh also computes
// its normals and bounds).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        [SerializeField] private Vector3[] _vertices = new Vector3[0];
        [SerializeField] private Vector3[] _normals = new Vector3[0];
        [SerializeField] private Vector2[][] _uvs = new Vector2[8][];
        [SerializeField] private List<int[]> _subMeshes = new List<int[]> { new int[0] };
        [SerializeField] private Bounds _bounds;

        public Mesh() { }

        public int vertexCount { get { return _vertices.Length; } }

        /// <summary>Setting vertices recalculates the bounds, as in the engine.</summary>
        public Vector3[] vertices
        {
            get { return (Vector3[])_vertices.Clone(); }
            set
            {
                // The sub-meshes' indices are not checked against the new vertex count here,
                // unlike Unity, which logs an error when the triangles reference more vertices
                // than the new array holds.
                _vertices = (Vector3[])(value ?? new Vector3[0]).Clone();
                if (_normals.Length > 0)
                {
                    Array.Resize(ref _normals, _vertices.Length);
                }
                for (int i = 0; i < _uvs.Length; i++)
                {
                    if (_uvs[i] != null && _uvs[i].Length > 0)
                    {
                        Array.Resize(ref _uvs[i], _vertices.Length);
                    }
                }
                RecalculateBounds();
            }
        }

        public Vector2[] uv { get { return GetUVs(0); } }

        public int subMeshCount
        {
            get { return _subMeshes.Count; }
            set
            {
                while (_subMeshes.Count > value && _subMeshes.Count > 0)
                {
                    _subMeshes.RemoveAt(_subMeshes.Count - 1);
                }
                while (_subMeshes.Count < value)
                {
                    _subMeshes.Add(new int[0]);
                }
            }
        }

        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
        public void SetUVs(int channel, List<Vector2> uvs) { SetUVs(channel, uvs.ToArray()); }

        private void SetUVs(int channel, Vector2[] uvs)
        {
            if (CheckLength(uvs, "uv"))
            {
                _uvs[channel] = (Vector2[])uvs.Clone();
            }
        }

        private Vector2[] GetUVs(int channel) { return _uvs[channel] == null ? new Vector2[0] : (Vector2[])_uvs[channel].Clone(); }

        public void SetTriangles(List<int> inTriangles, int submesh) { SetTriangles(inTriangles.ToArray(), submesh); }

        public void SetTriangles(int[] inTriangles, int submesh)
        {
            if (submesh < 0 || submesh >= _subMeshes.Count)
            {
                Debug.LogError("Failed setting triangles. Submesh index is out of bounds.");
                return;
            }
            if (CheckIndices(inTriangles))
            {
                _subMeshes[submesh] = (int[])inTriangles.Clone();
            }
        }

        public int[] GetTriangles(int submesh)
        {
            if (submesh < 0 || submesh >= _subMeshes.Count)
            {
                Debug.LogError("Failed getting triangles. Submesh index is out of bounds.");
                return new int[0];
            }
            return (int[])_subMeshes[submesh].Clone();
        }

        /// <summary>Empties the data and goes back to one sub-mesh, as the engine does.</summary>
        public void Clear(bool keepVertexLayout = true)
        {
            // keepVertexLayout is ignored, since this stub has no vertex layout, while in Unity
            // true keeps the mesh's vertex attribute format for the next data set.
            _vertices = new Vector3[0];
            _normals = new Vector3[0];
            _uvs = new Vector2[8][];
            _subMeshes = new List<int[]> { new int[0] };
            _bounds = default;
        }

        /// <summary>A hint for the renderer; nothing to do here.</summary>
        public void MarkDynamic() { }

        /// <summary>Per vertex, the normalized sum of the unit normals of the triangles using it (clockwise front faces).</summary>
        public void RecalculateNormals()
        {
            Vector3[] sums = new Vector3[_vertices.Length];
            foreach (int[] indices in _subMeshes)
            {
                for (int i = 0; i + 2 < indices.Length; i += 3)
                {
                    Vector3 a = _vertices[indices[i]], b = _vertices[indices[i + 1]], c = _vertices[indices[i + 2]];
                    Vector3 n = Vector3.Cross(b - a, c - a).normalized;
                    sums[indices[i]] += n;
                    sums[indices[i + 1]] += n;
                    sums[indices[i + 2]] += n;
                }
            }
            for (int i = 0; i < sums.Length; i++)
            {
                sums[i] = sums[i].normalized;
            }
            _normals = sums;
        }

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0)
            {
                _bounds = default;
                return;
            }
            Bounds b = new Bounds(_vertices[0], Vector3.zero);
            foreach (Vector3 v in _vertices)
            {
                b.Encapsulate(v);
            }
            _bounds = b;
        }

        private bool CheckLength(Array values, string what)
        {
            if (values == null || values.Length != _vertices.Length)
            {
                Debug.LogError("Mesh." + what + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                return false;
            }
            return true;
        }

        private bool CheckIndices(int[] indices)
        {
            foreach (int index in indices)
            {
                if (index < 0 || index >= _vertices.Length)
                {
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                    return false;
                }
            }
            if (indices.Length % 3 != 0)
            {
                Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
                return false;
            }
            return true;
        }
    }

    public class Texture : Object
    {
        [SerializeField] private int _width;

        public virtual int width { get { return _width; } set { _width = value; } }
    }

    public sealed class Texture2D : Texture
    {
        private Texture2D() { }

        /// <summary>
        /// height is dropped and no pixels are allocated, while Unity's Texture2D keeps its height
        /// and a pixel buffer of that size.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
        }
    }

    public sealed class Sprite : Object
    {
        [SerializeField] private Texture2D _texture;
        [SerializeField] private Rect _rect;

        public Texture2D texture { get { return _texture; } }
        public Rect textureRect { get { return _rect; } }

        /// <summary>
        /// pivot is ignored, while Unity stores it and returns it from Sprite.pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { _texture = texture, _rect = rect };
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        /// <summary>Every name is found: the same Shader object per name.</summary>
        public static Shader Find(string name)
        {
            if (!s_shaders.TryGetValue(name, out Shader shader))
            {
                shader = new Shader { name = name };
                s_shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private Material() { }

        /// <summary>Keeps nothing of the shader: nothing reads it.</summary>
        public Material(Shader shader) { }
    }

    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value) { _textures[name] = value; }
        public Texture GetTexture(string name) { return _textures.TryGetValue(name, out Texture t) ? t : null; }
        public void Clear() { _textures.Clear(); }

        internal void CopyTo(MaterialPropertyBlock dest)
        {
            dest.Clear();
            foreach (KeyValuePair<string, Texture> pair in _textures)
            {
                dest._textures[pair.Key] = pair.Value;
            }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private Material[] _materials = new Material[0];
        private readonly MaterialPropertyBlock _block = new MaterialPropertyBlock();

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set
            {
                Material[] materials = _materials.Length > 0 ? (Material[])_materials.Clone() : new Material[1];
                materials[0] = value;
                _materials = materials;
            }
        }

        public Material[] sharedMaterials { get { return (Material[])_materials.Clone(); } set { _materials = (Material[])value.Clone(); } }

        public void GetPropertyBlock(MaterialPropertyBlock dest) { _block.CopyTo(dest); }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null)
            {
                _block.Clear();
            }
            else
            {
                properties.CopyTo(_block);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        [SerializeField] private Mesh _mesh;

        public Mesh sharedMesh { get { return _mesh; } set { _mesh = value; } }

        /// <summary>The same Mesh as sharedMesh: the stand-in does not copy it (the engine copies a shared mesh on first read).</summary>
        public Mesh mesh { get { return _mesh; } set { _mesh = value; } }
    }

    [Serializable]
    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }
    }

    public sealed class LODGroup : Component
    {
        /// <summary>Nothing is drawn and nothing reads the LODs back: nothing to keep.</summary>
        public void SetLODs(LOD[] lods) { }
    }
}
