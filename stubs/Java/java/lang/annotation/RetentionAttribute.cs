// Stand-in for the .NET attribute form of java.lang.annotation.Retention (the Java class library, served by IKVM in the
// product); it carries the annotation definition as the compiler wrote it.
using System;

namespace java.lang.annotation
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RetentionAttribute : Attribute
    {
        public RetentionAttribute(object[] definition) { Definition = definition; }

        public object[] Definition { get; }
    }
}
