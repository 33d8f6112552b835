namespace com.daltedor.common
{
    public partial class JTextUtil
    {
        /// <summary>isTrue for non-empty text; defVal when the text is null or empty.</summary>
        public static bool isTrue(string s, bool defVal)
        {
            return notEmpty(s) ? isTrue(s) : defVal;
        }

        /// <summary>The empty string, under the name the label operations read.</summary>
        public const string EMPTY = Empty;

        /// <summary>Line break that a multi-line display turns into one "\n" (so into one space).</summary>
        public const string ReplaceAll = "\r\n";

        /// <summary>Locale of the calendars the date converters build (the invariant one).</summary>
        public static java.util.Locale locale => invariantLocale;
    }
}
