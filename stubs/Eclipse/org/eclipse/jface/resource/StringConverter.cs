// Stand-in for org.eclipse.jface.resource.StringConverter (JFace): converts values to and from the strings preference stores keep
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.resource
{
    public class StringConverter : java.lang.Object
    {
        public static string asString(RGB value) => value.red + "," + value.green + "," + value.blue;

        public static string removeWhiteSpaces(string s)
        {
            var sb = new global::System.Text.StringBuilder(s.Length);
            foreach (char c in s) if (!char.IsWhiteSpace(c)) sb.Append(c);
            return sb.ToString();
        }
    }
}
