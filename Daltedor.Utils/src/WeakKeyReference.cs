namespace Daltedor.Utils
{
    /// <summary>
    /// Weak reference used as a dictionary key. The hash code is taken while the target is alive
    /// and kept, so the entry can still be found after the target is collected.
    /// </summary>
    internal sealed class WeakKeyReference<T> : WeakReference<T> where T : class
    {
        public readonly int HashCode;

        public WeakKeyReference(T key, WeakKeyComparer<T> comparer)
            : base(key)
        {
            HashCode = comparer.GetHashCode(key);
        }
    }
}
