// Stand-in for Unity's UnityEngine.Random (xorshift128, seedable with InitState; a fixed seed at start and on EngineHost.Reset, so runs repeat).
namespace UnityEngine
{
    public sealed class Random
    {
        internal const int DefaultSeed = 12345;

        static uint s0;
        static uint s1;
        static uint s2;
        static uint s3;

        static Random()
        {
            InitState(DefaultSeed);
            EngineHost.Resetting += () => InitState(DefaultSeed);
        }

        Random()
        {
        }

        public static void InitState(int seed)
        {
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1;
            s1 = s2;
            s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        // min <= result < max; min when they are equal; max < result <= min when max is below min.
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            if (min < max)
            {
                return (int)(min + (long)(Next() % (ulong)((long)max - min)));
            }
            return (int)(min - (long)(Next() % (ulong)((long)min - max)));
        }

        // min <= result <= max.
        public static float Range(float min, float max)
        {
            float t = (Next() & 0x7FFFFF) / (float)0x7FFFFF;
            return min + (max - min) * t;
        }
    }
}
