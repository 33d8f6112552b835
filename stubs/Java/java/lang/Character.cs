// Stand-in for java.lang.Character (the Java class library, served by IKVM in the product).
using System;
using System.Globalization;

namespace java.lang
{
    [Serializable]
    public sealed class Character : Object, Comparable
    {
        public const char MIN_VALUE = '\u0000';
        public const char MAX_VALUE = '\uffff';
        public static readonly Class TYPE = Class.forType(typeof(char));

        private readonly char _value;

        public Character(char value) { _value = value; }

        public static Character valueOf(char c) => new Character(c);
        public char charValue() => _value;

        public static bool isLetterOrDigit(char c) => char.IsLetterOrDigit(c);
        public static bool isWhitespace(char c) =>
            (char.IsWhiteSpace(c) && c != '\u00a0' && c != '\u2007' && c != '\u202f') || (c >= '\u001c' && c <= '\u001f');
        public static bool isSpaceChar(char c)
        {
            var cat = char.GetUnicodeCategory(c);
            return cat == UnicodeCategory.SpaceSeparator || cat == UnicodeCategory.LineSeparator || cat == UnicodeCategory.ParagraphSeparator;
        }
        public static bool isSpace(char c) => c == ' ' || c == '\t' || c == '\n' || c == '\f' || c == '\r';
        public static bool isUpperCase(char c) => char.IsUpper(c);
        public static bool isLowerCase(char c) => char.IsLower(c);
        public static bool isISOControl(char c) => c <= '\u001f' || (c >= '\u007f' && c <= '\u009f');
        private static bool isJavaIdentifierStart(char c) =>
            char.IsLetter(c) || c == '$' || c == '_' || char.GetUnicodeCategory(c) == UnicodeCategory.LetterNumber ||
            char.GetUnicodeCategory(c) == UnicodeCategory.CurrencySymbol || char.GetUnicodeCategory(c) == UnicodeCategory.ConnectorPunctuation;
        public static bool isJavaIdentifierPart(char c)
        {
            if (isJavaIdentifierStart(c) || char.IsDigit(c)) return true;
            var cat = char.GetUnicodeCategory(c);
            return cat == UnicodeCategory.NonSpacingMark || cat == UnicodeCategory.SpacingCombiningMark ||
                   (isISOControl(c) && !isWhitespace(c)) || cat == UnicodeCategory.Format;
        }
        public static char toUpperCase(char c) => char.ToUpperInvariant(c);
        public static char toLowerCase(char c) => char.ToLowerInvariant(c);
        public static char toTitleCase(char c) => CultureInfo.InvariantCulture.TextInfo.ToTitleCase(c.ToString())[0];
        public static string toString(char c) => c.ToString();

        public static int digit(char c, int radix)
        {
            int d = c >= '0' && c <= '9' ? c - '0'
                  : c >= 'a' && c <= 'z' ? c - 'a' + 10
                  : c >= 'A' && c <= 'Z' ? c - 'A' + 10
                  : char.IsDigit(c) ? (int)char.GetNumericValue(c) : -1;
            return d < radix ? d : -1;
        }

        public static char forDigit(int digit, int radix) =>
            digit < 0 || digit >= radix ? '\0' : digit < 10 ? (char)('0' + digit) : (char)('a' + digit - 10);

        public override bool equals(object obj) => obj is Character other && other._value == _value;
        public override int hashCode() => _value;
        public override string toString() => _value.ToString();
        public int compareTo(object o) => _value - ((Character)o)._value;
        int IComparable.CompareTo(object o) => compareTo(o);
    }
}
