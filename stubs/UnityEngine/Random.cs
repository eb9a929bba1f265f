// Stand-in for Unity's UnityEngine.Random (Unity is not available here): seeded from the clock at start, as Unity seeds it anew each run; EngineHost.Reset seeds it with 0, so tests repeat.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random(System.Environment.TickCount);

        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)s_Random.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return s_Random.Next(minInclusive, maxExclusive);
        }
    }
}
