// Stand-in for IKVM.Attributes.SourceFileAttribute (IKVM's runtime): the Java source file of a class.
using System;

namespace IKVM.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Delegate | AttributeTargets.Module)]
    public sealed class SourceFileAttribute : Attribute
    {
        public SourceFileAttribute(string file) { SourceFile = file; }
        public string SourceFile { get; }
    }
}
