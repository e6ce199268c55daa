// Stand-in for Unity's engine (UnityEngine), not the engine itself: physics, rendering, camera and
// audio components as plain data. Physics is not simulated, so a ray hits nothing.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public Vector3 centerOfMass { get; set; }
    }

    public class Renderer : Component
    {
        private readonly Material _material = new Material();

        /// <summary>
        /// Unlike Unity's, this material has no setter and is never a per-renderer copy, so every
        /// read returns the same object.
        /// </summary>
        public Material material { get { return _material; } }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class MeshFilter : Component
    {
        private readonly Mesh _mesh = new Mesh();

        /// <summary>
        /// As with Renderer.material, there is no setter and no copy on first read, unlike Unity.
        /// </summary>
        public Mesh mesh { get { return _mesh; } }
    }

    public class Mesh : Object
    {
        private Color[] _colors = new Color[0];

        /// <summary>
        /// A copy each way, as Unity's.
        /// </summary>
        public Color[] colors
        {
            get { return (Color[])_colors.Clone(); }
            set { _colors = (Color[])value.Clone(); }
        }
    }

    public class Camera : Behaviour
    {
        private float _fieldOfView = 60;

        public float fieldOfView
        {
            get { return _fieldOfView; }
            set { _fieldOfView = value; }
        }

        /// <summary>
        /// This starts at 0 here, while a new Unity camera's near clip plane is 0.3.
        /// </summary>
        public float nearClipPlane { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; set; }
    }

    public class Collider : Component
    {
        public PhysicMaterial material { get; set; }
    }

    public class CapsuleCollider : Collider
    {
    }

    public class WheelCollider : Collider
    {
        public float steerAngle { get; set; }
    }

    public enum PhysicMaterialCombine
    {
        Average,
        Minimum
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction { get; set; }
        public float staticFriction { get; set; }
        public float bounciness { get; set; }
        public float dynamicFriction2 { get; set; }
        public float staticFriction2 { get; set; }
        public Vector3 frictionDirection2 { get; set; }
        public PhysicMaterialCombine frictionCombine { get; set; }
        public PhysicMaterialCombine bounceCombine { get; set; }
    }

    public struct RaycastHit
    {
        public Transform transform { get { return null; } }

        public Collider collider { get { return null; } }

        public float distance { get { return 0; } }
    }

    public struct LayerMask
    {
        public int value;
    }

    public static class Physics
    {
        /// <summary>
        /// No physics runs, so nothing is ever hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
