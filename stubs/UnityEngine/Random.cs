// Stand-in for Unity's Random: a seeded System.Random, so a run repeats after Reset.
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// Fixed seed repeats every run's draws; Unity seeds differently each launch.
        /// </summary>
        const int Seed = 12345;
        static System.Random s_Rng = new System.Random(Seed);

        internal static void Reset()
        {
            s_Rng = new System.Random(Seed);
        }

        public static float value
        {
            get { return s_Rng.Next(0, 0x1000001) / (float)0x1000000; }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return s_Rng.Next(min, max);
        }
    }
}
