// Stand-in for the Unity engine's API (UnityEngine): Mesh, textures, sprites, materials, shaders,
// renderers and LOD groups. Nothing is drawn: they hold what they are given (Mesh computes its
// normals and bounds).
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
        public Bounds bounds { get { return _bounds; } set { _bounds = value; } }

        /// <summary>Setting vertices recalculates the bounds, as in the engine.</summary>
        public Vector3[] vertices
        {
            get { return (Vector3[])_vertices.Clone(); }
            set
            {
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

        public Vector3[] normals
        {
            get { return (Vector3[])_normals.Clone(); }
            set
            {
                if (CheckLength(value, "normals"))
                {
                    _normals = (Vector3[])value.Clone();
                }
            }
        }

        public Vector2[] uv { get { return GetUVs(0); } set { SetUVs(0, value); } }
        public Vector2[] uv2 { get { return GetUVs(1); } set { SetUVs(1, value); } }

        /// <summary>All sub-meshes' indices one after the other; setting makes one sub-mesh.</summary>
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] indices in _subMeshes)
                {
                    all.AddRange(indices);
                }
                return all.ToArray();
            }
            set
            {
                if (CheckIndices(value))
                {
                    _subMeshes = new List<int[]> { (int[])value.Clone() };
                }
            }
        }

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
        public void SetNormals(List<Vector3> inNormals) { normals = inNormals.ToArray(); }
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
        [SerializeField] private int _height;

        public virtual int width { get { return _width; } set { _width = value; } }
        public virtual int height { get { return _height; } set { _height = value; } }
    }

    public sealed class Texture2D : Texture
    {
        private Texture2D() { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public sealed class Sprite : Object
    {
        [SerializeField] private Texture2D _texture;
        [SerializeField] private Rect _rect;
        [SerializeField] private Vector2 _pivot;

        public Texture2D texture { get { return _texture; } }
        public Rect rect { get { return _rect; } }
        public Rect textureRect { get { return _rect; } }

        /// <summary>The pivot in pixels from the rect's corner (Create takes it normalized).</summary>
        public Vector2 pivot { get { return _pivot; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { _texture = texture, _rect = rect, _pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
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
        [SerializeField] private Shader _shader;
        [SerializeField] private Texture _mainTexture;
        [SerializeField] private Color _color = Color.white;

        private Material() { }

        public Material(Shader shader) { _shader = shader; }

        public Material(Material source)
        {
            _shader = source._shader;
            _mainTexture = source._mainTexture;
            _color = source._color;
            name = source.name;
        }

        public Shader shader { get { return _shader; } set { _shader = value; } }
        public Texture mainTexture { get { return _mainTexture; } set { _mainTexture = value; } }
        public Color color { get { return _color; } set { _color = value; } }
    }

    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public bool isEmpty { get { return _textures.Count == 0; } }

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
        [SerializeField] private bool _enabled = true;
        [SerializeField] private Material[] _materials = new Material[0];
        private readonly MaterialPropertyBlock _block = new MaterialPropertyBlock();
        private bool _materialsInstanced;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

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

        /// <summary>The renderer's own copies of its materials, made on first use, as in the engine.</summary>
        public Material material { get { return materials.Length > 0 ? _materials[0] : null; } set { sharedMaterial = value; } }

        public Material[] materials
        {
            get
            {
                if (!_materialsInstanced)
                {
                    _materialsInstanced = true;
                    for (int i = 0; i < _materials.Length; i++)
                    {
                        if (_materials[i] != null)
                        {
                            _materials[i] = new Material(_materials[i]) { name = _materials[i].name + " (Instance)" };
                        }
                    }
                }
                return (Material[])_materials.Clone();
            }
            set { sharedMaterials = value; }
        }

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
        public float fadeTransitionWidth;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            fadeTransitionWidth = 0f;
            this.renderers = renderers;
        }
    }

    public sealed class LODGroup : Component
    {
        [SerializeField] private LOD[] _lods = new LOD[0];

        public int lodCount { get { return _lods.Length; } }
        public void SetLODs(LOD[] lods) { _lods = (LOD[])lods.Clone(); }
        public LOD[] GetLODs() { return (LOD[])_lods.Clone(); }
    }
}
