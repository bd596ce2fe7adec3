// Stand-in for UnityEngine's Random (engine not available here): a seeded generator (fixed seed, so runs
// repeat), Range with Unity's bounds (int: max excluded, float: max included).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random(1);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            // When min is greater than max this stub always returns min, while Unity returns a
            // number between max and min.
            return min >= max ? min : generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }
}
