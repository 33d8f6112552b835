// Stand-in for IKVM.Attributes.HideFromJavaAttribute (IKVM's runtime): marks members Java code does not see.
using System;

namespace IKVM.Attributes
{
    [Flags]
    public enum HideFromJavaFlags
    {
        All = -1,
        None = 0,
        Code = 1,
        Reflection = 2,
        StackWalk = 4,
        StackTrace = 8,
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class HideFromJavaAttribute : Attribute
    {
        public HideFromJavaAttribute() { Flags = HideFromJavaFlags.All; }
        public HideFromJavaAttribute(HideFromJavaFlags flags) { Flags = flags; }

        public HideFromJavaFlags Flags { get; }
    }
}
