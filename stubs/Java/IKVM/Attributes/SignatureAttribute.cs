// Stand-in for IKVM.Attributes.SignatureAttribute (IKVM's runtime): the Java generic signature of a member.
using System;

namespace IKVM.Attributes
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class SignatureAttribute : Attribute
    {
        public SignatureAttribute(string signature) { Signature = signature; }
        public string Signature { get; }
    }
}
