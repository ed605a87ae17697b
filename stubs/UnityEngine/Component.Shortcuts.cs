// Part of the UnityEngine stand-in: the Unity 4 component shortcuts on Component (each one is
// GetComponent<T>() on the same GameObject).
namespace UnityEngine
{
    public partial class Component
    {
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
    }
}
