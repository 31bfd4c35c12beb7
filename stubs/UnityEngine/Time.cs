// Stand-in for the Unity engine's Time: the player loop advances it each frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static float realDelta;

        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }
    }
}
