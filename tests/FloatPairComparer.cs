using System;
using System.Collections.Generic;

namespace Tests
{
    public class FloatPairComparer : IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b)
        {
            return Math.Abs(a.Item1 - b.Item1) < 0.01f && Math.Abs(a.Item2 - b.Item2) < 0.01f;
        }

        public int GetHashCode((float, float) pair)
        {
            return 0;
        }
    }
}
