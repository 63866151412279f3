// Stand-in for the Unity engine's API (UnityEngine): physic materials and colliders. There is no
// physics: they hold what they are given.
namespace UnityEngine
{
    public sealed class PhysicMaterial : Object
    {
        private PhysicMaterial() { }
        public PhysicMaterial(string name) { this.name = name; }
    }

    public class Collider : Component
    {
        [SerializeField] private PhysicMaterial _material;

        public PhysicMaterial sharedMaterial { get { return _material; } set { _material = value; } }
    }

    public class MeshCollider : Collider
    {
        [SerializeField] private Mesh _sharedMesh;

        public Mesh sharedMesh { get { return _sharedMesh; } set { _sharedMesh = value; } }
    }
}
