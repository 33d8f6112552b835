// Stand-in for java.util.Random (the Java class library, served by IKVM in the product), with Java's generator so
// seeded sequences match.
using System;

namespace java.util
{
    [Serializable]
    public class Random : java.lang.Object
    {
        private const long Multiplier = 0x5DEECE66DL, Addend = 0xBL, Mask = (1L << 48) - 1;
        private static long _uniquifier = 8682522807148012L;
        private long _seed;

        public Random() : this(unchecked((_uniquifier *= 181783497276652981L) ^ DateTime.UtcNow.Ticks)) { }
        public Random(long seed) { setSeed(seed); }

        private void setSeed(long seed) { lock (this) _seed = (seed ^ Multiplier) & Mask; }

        protected virtual int next(int bits)
        {
            lock (this)
            {
                _seed = unchecked(_seed * Multiplier + Addend) & Mask;
                return (int)((ulong)_seed >> (48 - bits));
            }
        }

        public virtual int nextInt() => next(32);

        public virtual int nextInt(int bound)
        {
            if (bound <= 0) throw new java.lang.IllegalArgumentException("bound must be positive");
            if ((bound & -bound) == bound) return (int)((bound * (long)next(31)) >> 31);
            int bits, val;
            do
            {
                bits = next(31);
                val = bits % bound;
            } while (bits - val + (bound - 1) < 0);
            return val;
        }
    }
}
