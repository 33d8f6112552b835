// Stand-in for the .NET attribute form of java.lang.annotation.Target (the Java class library, served by IKVM in the
// product); it carries the annotation definition as the compiler wrote it.
using System;

namespace java.lang.annotation
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class TargetAttribute : Attribute
    {
        public TargetAttribute(object[] definition) { Definition = definition; }

        public object[] Definition { get; }
    }
}
