// Stand-in for the .NET attribute form of java.lang.Deprecated (the Java class library, served by IKVM in the product).
using System;

namespace java.lang
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DeprecatedAttribute : Attribute
    {
        public DeprecatedAttribute() { }
        public DeprecatedAttribute(object[] definition) { }
    }
}
