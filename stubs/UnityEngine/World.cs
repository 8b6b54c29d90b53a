// Stand-in for Unity's Random: seedable by the host (InitState), otherwise seeded from the clock.
namespace UnityEngine
{
    public class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static float value { get { return (float)generator.NextDouble(); } }
        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 p;
                do p = new Vector3(value * 2 - 1, value * 2 - 1, value * 2 - 1); while (p.sqrMagnitude > 1);
                return p;
            }
        }
        public static float Range(float min, float max) { return min + (max - min) * value; }
        /// <summary>max is excluded; min when the range is empty.</summary>
        public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
    }
}
