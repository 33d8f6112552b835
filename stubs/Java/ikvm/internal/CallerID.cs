// Stand-in for ikvm.internal.CallerID (IKVM's runtime): identifies the class making a caller-sensitive call. The
// compiled classes derive a nested class from it; nothing here needs to know the caller.
using System;

namespace ikvm.@internal
{
    public abstract class CallerID
    {
        protected CallerID() { }

        public static CallerID create(RuntimeTypeHandle handle) => new ForType();

        private sealed class ForType : CallerID
        {
        }
    }
}
