// Stand-in for org.eclipse.core.internal.preferences.Base64 (Eclipse preferences): Base64 over byte arrays of
// ASCII characters.
using System;
using System.Text;

namespace org.eclipse.core.@internal.preferences
{
    public class Base64 : java.lang.Object
    {
        public static byte[] encode(byte[] data) => Encoding.ASCII.GetBytes(Convert.ToBase64String(data));
        public static byte[] decode(byte[] data) => Convert.FromBase64String(Encoding.ASCII.GetString(data));
    }
}
