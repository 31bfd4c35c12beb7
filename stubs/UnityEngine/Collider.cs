// Stand-in for the Unity engine's Collider: the host reports collisions with the objects having one.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
