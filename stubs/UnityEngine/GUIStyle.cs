// Stand-in for the Unity engine's GUIStyle.
namespace UnityEngine
{
    public class GUIStyle
    {
        public bool wordWrap;
    }
}
