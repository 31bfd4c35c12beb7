// Stand-in for the Unity engine's Renderer: holds the material it would draw with.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material;
    }
}
