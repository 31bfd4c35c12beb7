// Stand-in for the Unity engine's Screen: a portrait phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 480;
        public static int height = 800;
        public static int sleepTimeout;
    }
}
