// Stand-in for the Unity engine's Material: only its name.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }
}
