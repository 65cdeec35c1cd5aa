// Stand-in for Unity's Random: one shared generator; Range(int, int) excludes max, Range(float, float) includes it.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        // Reseeds the shared generator so that a run can be repeated (tests use this).
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // A float in 0..1, both ends included.
        public static float value => (float)(generator.Next() / (double)(int.MaxValue - 1));

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * value;

        // Like Unity: max is excluded; equal bounds give min; reversed bounds give a value in (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
            {
                return generator.Next(minInclusive, maxExclusive);
            }
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            return generator.Next(maxExclusive + 1, minInclusive + 1);
        }
    }
}
