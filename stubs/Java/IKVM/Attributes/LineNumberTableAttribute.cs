// Stand-in for IKVM.Attributes.LineNumberTableAttribute (IKVM's runtime): the Java source line table of a method.
using System;

namespace IKVM.Attributes
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class LineNumberTableAttribute : Attribute
    {
        public LineNumberTableAttribute(ushort lineNumber) { LineNumber = lineNumber; }
        public LineNumberTableAttribute(byte[] map) { Table = map; }

        public int LineNumber { get; }
        public byte[] Table { get; }
    }
}
