// Stand-in for IKVM.Attributes.AnnotationAttributeAttribute (IKVM's runtime): names the .NET attribute class that
// carries a Java annotation interface.
using System;

namespace IKVM.Attributes
{
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class AnnotationAttributeAttribute : Attribute
    {
        public AnnotationAttributeAttribute(string attributeType) { AttributeType = attributeType; }
        public string AttributeType { get; }
    }
}
