// Stand-in for java.net.URLDecoder (the Java class library, served by IKVM in the product).
namespace java.net
{
    public class URLDecoder : java.lang.Object
    {
        // '+' is a space and %XX sequences are bytes in the given charset; a bad escape throws IllegalArgumentException.
        public static string decode(string s, string enc)
        {
            System.Text.Encoding encoding = java.io.InputStreamReader.encodingFor(enc);
            var sb = new System.Text.StringBuilder(s.Length);
            var bytes = new System.Collections.Generic.List<byte>();
            for (int i = 0; i < s.Length;)
            {
                char c = s[i];
                if (c == '%')
                {
                    bytes.Clear();
                    while (i < s.Length && s[i] == '%')
                    {
                        if (i + 2 >= s.Length || !System.Uri.IsHexDigit(s[i + 1]) || !System.Uri.IsHexDigit(s[i + 2]))
                            throw new java.lang.IllegalArgumentException("URLDecoder: Illegal hex characters in escape (%) pattern");
                        bytes.Add(System.Convert.ToByte(s.Substring(i + 1, 2), 16));
                        i += 3;
                    }
                    sb.Append(encoding.GetString(bytes.ToArray()));
                    continue;
                }
                sb.Append(c == '+' ? ' ' : c);
                i++;
            }
            return sb.ToString();
        }
    }
}
