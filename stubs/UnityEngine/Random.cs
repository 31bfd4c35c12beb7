// Stand-in for the Unity engine's Random, with a seed the host can set.
namespace UnityEngine
{
    public static class Random
    {
        static int currentSeed;
        static System.Random generator = new System.Random();

        public static int seed
        {
            get { return currentSeed; }
            set
            {
                currentSeed = value;
                generator = new System.Random(value);
            }
        }

        /// <summary>The top is left out.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        /// <summary>Both ends can come out.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (generator.Next(0, 16777217) / 16777216f);
        }
    }
}
