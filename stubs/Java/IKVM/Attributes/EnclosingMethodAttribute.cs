// Stand-in for IKVM.Attributes.EnclosingMethodAttribute (IKVM's runtime): the method a local class is declared in.
using System;

namespace IKVM.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Delegate)]
    public sealed class EnclosingMethodAttribute : Attribute
    {
        public EnclosingMethodAttribute(string className, string methodName, string signature)
        {
            ClassName = className; MethodName = methodName; Signature = signature;
        }

        public string ClassName { get; }
        public string MethodName { get; }
        public string Signature { get; }
    }
}
