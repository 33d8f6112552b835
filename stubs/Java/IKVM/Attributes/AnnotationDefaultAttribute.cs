// Stand-in for IKVM.Attributes.AnnotationDefaultAttribute (IKVM's runtime): the encoded default of an annotation
// member.
using System;

namespace IKVM.Attributes
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class AnnotationDefaultAttribute : Attribute
    {
        public AnnotationDefaultAttribute(object defaultValue) { DefaultValue = defaultValue; }
        public object DefaultValue { get; }
    }
}
