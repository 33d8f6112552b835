// Stand-in for IKVM.Attributes.ImplementsAttribute (IKVM's runtime): the Java interfaces a class implements.
using System;

namespace IKVM.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum)]
    public sealed class ImplementsAttribute : Attribute
    {
        public ImplementsAttribute(params string[] interfaces) { Interfaces = interfaces; }
        public string[] Interfaces { get; }
    }
}
