// Stand-in for IKVM.Attributes.ThrowsAttribute (IKVM's runtime): the checked exceptions a Java method declares.
using System;

namespace IKVM.Attributes
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ThrowsAttribute : Attribute
    {
        public ThrowsAttribute(params string[] classes) { Classes = classes; }
        public ThrowsAttribute(params Type[] types) { Types = types; }

        public string[] Classes { get; }
        public Type[] Types { get; }
    }
}
