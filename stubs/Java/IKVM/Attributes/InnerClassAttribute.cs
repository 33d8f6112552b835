// Stand-in for IKVM.Attributes.InnerClassAttribute (IKVM's runtime): the Java name and flags of a nested class.
using System;

namespace IKVM.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Delegate)]
    public sealed class InnerClassAttribute : Attribute
    {
        public InnerClassAttribute(string innerClassName, Modifiers modifiers)
        {
            InnerClassName = innerClassName; Modifiers = modifiers;
        }

        public string InnerClassName { get; }
        public Modifiers Modifiers { get; }
    }
}
