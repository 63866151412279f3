// Stand-in for the Unity engine's API (UnityEngine): physic materials and colliders. There is no
// physics: they hold what they are given.
namespace UnityEngine
{
    public sealed class PhysicMaterial : Object
    {
        public PhysicMaterial() { }
        public PhysicMaterial(string name) { this.name = name; }
    }

    public class Collider : Component
    {
        [SerializeField] private bool _enabled = true;
        [SerializeField] private PhysicMaterial _material;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public PhysicMaterial sharedMaterial { get { return _material; } set { _material = value; } }

        /// <summary>The same PhysicMaterial as sharedMaterial (the engine would copy it on first read).</summary>
        public PhysicMaterial material { get { return _material; } set { _material = value; } }
    }

    public class MeshCollider : Collider
    {
        [SerializeField] private Mesh _sharedMesh;
        [SerializeField] private bool _convex;

        public Mesh sharedMesh { get { return _sharedMesh; } set { _sharedMesh = value; } }
        public bool convex { get { return _convex; } set { _convex = value; } }
    }
}
