// Stand-in for the line-number attribute as some decompiled members write it (IKVM's runtime calls it
// LineNumberTableAttribute): the Java source line of a method.
using System;

namespace IKVM.Attributes
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class LineNumberAttribute : Attribute
    {
        public LineNumberAttribute(ushort lineNumber) { LineNumber = lineNumber; }
        public int LineNumber { get; }
    }
}
