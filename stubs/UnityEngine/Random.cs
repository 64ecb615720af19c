// Stand-in for Unity's engine (UnityEngine.Random): random numbers, only the members the game uses.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_rng = new System.Random();

        // Starts the sequence again from 'seed' (so a test gets the same numbers each run).
        public static void InitState(int seed) { s_rng = new System.Random(seed); }

        // An int in [min, max): max is never returned.
        public static int Range(int min, int max) => max > min ? min + s_rng.Next(max - min) : min;
    }
}
