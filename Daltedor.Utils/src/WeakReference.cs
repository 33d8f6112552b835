/*
 * Wraps System.WeakReference in a typed form, with one shared, always-alive instance standing for
 * null targets. It also supplies an equality comparer that hashes and compares weak key wrappers
 * and plain keys together.
 */
using System;
using System.Collections.Generic;
using com.daltedor.utils;

namespace Daltedor.Utils
{
    public class WeakReference<T> : WeakReference where T : class
    {
        protected WeakReference(T target): base(target, false) { }
        
        public new T Target { get { return (T)base.Target; } }

		public static WeakReference<T> Create(T target)
		{
			// Null targets share one instance per T, and its IsAlive is always true, so a null
			// target is never reported as collected.
			if (target == null)
				return WeakNullReference<T>.Singleton;
			return new WeakReference<T>(target);
		}
    }

    internal class WeakNullReference<T> : WeakReference<T> where T : class
    {
		WeakNullReference() : base(null) { }

        public override bool IsAlive { get { return true; } }
        
        public static readonly WeakNullReference<T> Singleton = new WeakNullReference<T>();
    }

    internal sealed class WeakKeyComparer<T> : IEqualityComparer<object> where T : class
    {
        IEqualityComparer<T> comparer;
        internal WeakKeyComparer(IEqualityComparer<T> comparer)
        {
            if (comparer == null) comparer = EqualityComparer<T>.Default;
            this.comparer = comparer;
        }

        public int GetHashCode(object obj)
        {
            WeakKeyReference<T> wr = obj as WeakKeyReference<T>;
            // For a wrapper, its HashCode property is used instead of hashing its target, so
            // hashing still works after the target is collected. A lookup that mixes a plain key
            // with a wrapper only matches if that HashCode equals comparer.GetHashCode of the
            // target.
            if (wr != null)
				return wr.HashCode;
            return comparer.GetHashCode((T)obj);
        }

        public bool Equals(object x, object y)
        {
            bool xIsDead, yIsDead;
            T first = GetTarget(x, out xIsDead);
            T second = GetTarget(y, out yIsDead);

            // A dead key equals only the very same wrapper object. A dead key against a live one
            // is false, and two live targets are compared by the comparer.
            if (xIsDead)
                return yIsDead ? x == y : false;
            if (yIsDead) return false;

            return comparer.Equals(first, second);
        }

        private static T GetTarget(object obj, out bool isDead)
        {
            T tar;
            WeakKeyReference<T> wr = obj as WeakKeyReference<T>;
            if (wr != null)
            {
                // Target is read before IsAlive, so once tar holds a live target, it cannot be
                // collected before IsAlive is checked.
                tar = wr.Target;
                isDead = !wr.IsAlive;
            }
            else
            {
                tar = (T)obj;
                isDead = false;
            }
            return tar;
        }
    }
}
