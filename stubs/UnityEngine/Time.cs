// Stand-in for the Unity engine's Time: the player loop advances it each frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static double real;
        internal static float realDelta;

        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }

        public static float time
        {
            get { return (float)now; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)real; }
        }
    }
}
