// Part of the UnityEngine stand-in: Collider, BoxCollider and CharacterController. There is no
// physics engine: colliders keep their settings (Physics.Raycast tests rays against them), and a
// CharacterController moves its transform freely over a flat world (always grounded, never blocked).
namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
    }

    public class CharacterController : Collider
    {
        [SerializeField] float m_Radius = 0.5f;
        [SerializeField] float m_Height = 2f;
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_SlopeLimit = 45f;
        [SerializeField] float m_StepOffset = 0.3f;

        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float slopeLimit { get { return m_SlopeLimit; } set { m_SlopeLimit = value; } }
        public float stepOffset { get { return m_StepOffset; } set { m_StepOffset = value; } }
        public bool isGrounded { get { return true; } }

        /// <summary>Moves by motion (world space) unhindered; the flat ground holds it up, so a
        /// downward part (gravity) is dropped and reported as touching Below.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            bool down = motion.y < 0f;
            if (down) motion.y = 0f;
            transform.position = transform.position + motion;
            return down ? CollisionFlags.Below : CollisionFlags.None;
        }

        /// <summary>Moves at speed (units per second) over the ground plane for this frame; y is ignored.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            speed.y = 0f;
            transform.position = transform.position + speed * Time.deltaTime;
            return true;
        }
    }
}
