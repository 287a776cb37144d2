// Stand-in for Unity's UnityEngine Random: the engine's global random generator. Range(int, int)
// excludes max, Range(float, float) and value include both ends.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private const int FloatSteps = 1 << 24;

        private static readonly System.Random _generator = new System.Random();

        // A float in [0, 1], both ends included.
        public static float value
        {
            get { return _generator.Next(0, FloatSteps + 1) / (float)FloatSteps; }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static int Range(int min, int max)
        {
            if (min < max)
            {
                return min + (int)(NextUInt() % (uint)(max - min));
            }
            if (min > max)
            {
                // Unity returns a value in (max, min] when the bounds are swapped.
                return min - (int)(NextUInt() % (uint)(min - max));
            }
            return min;
        }

        private static uint NextUInt()
        {
            byte[] bytes = new byte[4];
            _generator.NextBytes(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }
    }
}
