// Stand-in for the Unity engine's GUISkin.
namespace UnityEngine
{
    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();
    }
}
