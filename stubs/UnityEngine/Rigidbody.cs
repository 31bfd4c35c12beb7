// Stand-in for the Unity engine's Rigidbody: there is no physics, only the flag.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
    }
}
