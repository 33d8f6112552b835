// Stand-in for ikvm.internal.SuppressFillInStackTraceAttribute (IKVM's runtime): marks exceptions whose stack trace
// the compiler does not fill in.
using System;

namespace ikvm.@internal
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SuppressFillInStackTraceAttribute : Attribute
    {
    }
}
