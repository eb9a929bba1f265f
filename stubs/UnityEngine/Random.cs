// Stand-in for Unity's UnityEngine.Random (Unity is not available here): seeded, so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random(0);

        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        // EngineHost.Reset may call this: back to the fixed default seed 0.
        internal static void ResetSeed() { InitState(0); }

        public static float value { get { return (float)s_Random.NextDouble(); } }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)s_Random.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            if (minInclusive < maxExclusive) return s_Random.Next(minInclusive, maxExclusive);
            return s_Random.Next(maxExclusive + 1, minInclusive + 1);
        }
    }
}
