// Part of the UnityEngine stand-in: the Unity 4 component shortcuts on GameObject (each one is
// GetComponent<T>()).
namespace UnityEngine
{
    public sealed partial class GameObject
    {
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
    }
}
