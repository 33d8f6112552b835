/*
 * Provides static text helpers for the rest of the program. They cover shared string and character
 * constants, null-tolerant comparisons and emptiness tests, trimming, searching and splitting, and
 * readable error text built from exception chains. They also cover locale and regional formats,
 * HTML parsing and stripping, byte-size and ISO 8601 formatting, and deflate-plus-Base64
 * compression. Most methods work only on their parameters. The shared state is a few static
 * fields: the ISO formatter, guarded by a lock on itself; the regional locale, written by
 * setRegionalLocale and read by the getRegional* methods; and a lazily built HTML schema and
 * transformer factory. To parse HTML, callers can build a reader with createHtmlParser and a
 * transformer from getTransformerFactory's factory, then pass both to ParseHtml, which swaps the
 * thread's context class loader around the transform. A nested Version type compares dotted
 * numeric version strings part by part.
 */
using System;
using System.Text;
using ikvm.extensions;

namespace com.daltedor.common
{
    public partial class JTextUtil
    {
        /// <summary>
        /// Logger used by the helpers that report a failure at SEVERE and return a fallback instead
        /// of throwing, such as formatSize, decompressString, copyStringProperties, ParseHtml and
        /// getPublicStaticFieldStringValue.
        /// </summary>
        private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(JTextUtil).FullName);

        public const string Empty = "";
        public const string Bullet = "•";
        public const string Tab = "\t";
        public const string DoubleQuote = "\"";
        public const string Quote = "'";
        public const string TwoQuotes = "''";
        public const string Space = " ";
        public const string DoubleSpace = "  ";
        public const string BackSlashN = "\n";
        public const string Slash = "/";
        public const string DoubleSlash = "//";
        public const string BackSlash = "\\";
        public const string DoubleBackSlash = "\\\\";
        public const string Comma = ",";
        public const string Dot = ".";
        public const string Underscore = "_";
        public const string SemiColon = ";";
        public const string Colon = ":";
        public const char ColonChar = ':';
        public const string LessThan = "<";
        public const string MoreThan = ">";
        public const string FatMoreThan = "➧";
        public const string AtSign = "@";
        public const string EqualsSign = "=";
        public const string Dollar = "$";
        public const string Asterisk = "*";
        public const string Ampersand = "&";
        public const string QuestionMark = "?";
        public const string OpenBrace = "(";
        public const string CloseBrace = ")";
        public const string OpenCurlyBrace = "{";
        public const string CloseCurlyBrace = "}";
        public const string OpenSquareBrace = "[";
        public const string CloseSquareBrace = "]";
        public const string Zero = "0";
        public const string One = "1";
        public const string Two = "2";
        public const string Three = "3";
        public const string True = "true";
        public const string False = "false";
        public const string UTF8 = "UTF-8";
        public const string TrueCapital = "True";
        public const string FalseCapital = "False";
        public const string Yes = "Yes";
        public const string No = "No";
        public const string None = "None";
        public const string Http = "http";
        public const string Https = "https";
        public const string ProtocolSeparator = "://";
        public const string HtmlSpace = "&nbsp;";
        /// <summary>What a line break or a paragraph of HTML text becomes in one-block plain text.</summary>
        public const string DIV_BLANK_SPACE = " ";
        public const string HtmlNewLine = "<br>";
        public const string HtmlParagraph = "<p/>";
        public const string Plus = "+";
        public const string Minus = "-";
        public const string Cr = "\r";
        public const string Ellipsis = "...";
        public const string Pipe = "|";
        public const string IdeographicSpace = "\u3000";
        public const string Hash = "#";
        public const string Percent = "%";
        public const string EndStyle = "endstyle";
        public const string UpArrow = "▲";
        public const char DownArrow = '▼';
        public const char SmallDownArrow = '▾';
        /// <summary>
        /// The four direction marks are char constants so that isSpecialMark can use them as switch
        /// case labels; getDirectionMark returns one of the first two, and the two embedding marks
        /// are prefixed by useLeftToRightEmbedding and useRightToLeftEmbedding.
        /// </summary>
        public const char RightToLeftMark = '\u200F';
        public const char LeftToRightMark = '\u200E';
        public const char LeftToRightEmbedding = '\u202A';
        public const char RightToLeftEmbedding = '\u202B';
        /// <summary>
        /// Matches a run of one or more whitespace characters; it is compiled once into
        /// whitespacePattern, and getSplitDelimiter returns it in place of a single space so that
        /// splitting absorbs repeated blanks.
        /// </summary>
        public const string RegExSpace = "\\s+";
        /// <summary>
        /// Regular expression text for one literal backslash; getSplitDelimiter returns the same
        /// text when the delimiter is a backslash, because a lone backslash is not a valid pattern.
        /// </summary>
        public const string RegExBackSlash = "\\\\";
        public const string ObjectReplacementCharacter = "\uFFFC";
        public const string SharepointValuesSeparator = ";#";
        private const int DAYS_IN_WEEK = 7;
        /// <summary>
        /// Default maximum length used by the one-argument shorten overload.
        /// </summary>
        public const int SHORTEN_FILE_NAME_LENGTH_DEFAULT = 50;
        /// <summary>
        /// Matches a space, two digits and a colon, then everything to the end of the text;
        /// removeTimeFromDateString deletes that tail, so "Friday 09:30:00" becomes "Friday".
        /// </summary>
        public const string TIME_REGEX_PATTERN_START = " [\\d]{2}:.*?$";

        /// <summary>
        /// Read once from the JVM line.separator property, so it is the platform separator;
        /// toSingleLine, getMultilineEmailFieldValue and the wrap methods split or insert text
        /// using this value.
        /// </summary>
        private static readonly string newLine = java.lang.System.getProperty("line.separator");
        /// <summary>
        /// Localized "none" text, captured once when the type is initialized and exposed through
        /// UINone.
        /// </summary>
        private static readonly string uiNone = CommonMessages.JTextUtil_None;
        /// <summary>
        /// Locale with empty language, country and variant, exposed as InvariantLocale for callers
        /// that need locale-neutral formatting.
        /// </summary>
        private static readonly java.util.Locale invariantLocale = new java.util.Locale("", "", "");
        /// <summary>
        /// SimpleDateFormat instances keep mutable parse and format state, so getISO8601Date and
        /// parseISO8601Date lock on this one shared instance. The pattern has milliseconds and a
        /// literal T but no zone, so values are read and written in the JVM default time zone.
        /// </summary>
        private static readonly java.text.SimpleDateFormat formatter = new java.text.SimpleDateFormat("yyyy-MM-dd'T'HH:mm:ss.SSS");
        /// <summary>
        /// Compiled once from RegExSpace; removeWhiteSpace uses it directly, and WHITESPACE_RE
        /// exposes it.
        /// </summary>
        private static readonly java.util.regex.Pattern whitespacePattern = java.util.regex.Pattern.compile(RegExSpace);

        /// <summary>
        /// Built on first use by getHTMLSchema and then shared by every parser that
        /// createHtmlParser makes.
        /// </summary>
        private static org.ccil.cowan.tagsoup.HTMLSchema htmlSchema;
        /// <summary>
        /// Stays null until setRegionalLocale runs; the regional number and date format methods
        /// pass it as is to the java.text factories, so they depend on setRegionalLocale having
        /// been called first.
        /// </summary>
        private static java.util.Locale RegionalLocale;
        /// <summary>
        /// Volatile flag that ParseHtml checks before swapping the context class loader; once
        /// setting or restoring the loader throws, it is cleared for good and later parses skip the
        /// swap.
        /// </summary>
        private static volatile bool setContextClassLoaderWithinParseHtml = true;
        /// <summary>
        /// Created on the first getTransformerFactory call and then reused.
        /// </summary>
        private static javax.xml.transform.TransformerFactory tranformerFactory;

        public static string NewLine
        {
            get { return newLine; }
        }

        /// <summary>The line separator, under the short name the forms models read.</summary>
        public static string ln => newLine;

        public const string CRLF = "\r\n";

        /// <summary>What a "\n" in plain text becomes in a multi-line text control, and back.</summary>
        public const string NEW_LINE_REPLACE = CRLF;

        /// <summary>Regular expression for one line break of any style.</summary>
        public const string LINE_BREAK_PATTERN = "\r\n|\r|\n";
        /// <summary>The empty string, under the name the retention label field reads.</summary>
        public static string __n428b741bc83a852b296f645f => Empty;

        public static string UINone
        {
            get { return uiNone; }
        }

        public static java.util.Locale InvariantLocale
        {
            get { return invariantLocale; }
        }

        public static java.util.regex.Pattern WHITESPACE_RE
        {
            get { return whitespacePattern; }
        }

        /// <summary>
        /// Compiles the pattern on every call; the replacement follows Matcher.replaceAll rules, so
        /// a '$' or '\' in it is treated as a group reference or an escape rather than plain text.
        /// </summary>
        private static string replaceRegex(string input, string regex, string replacement)
        {
            return java.util.regex.Pattern.compile(regex).matcher(java.lang.CharSequence.Cast(input)).replaceAll(replacement);
        }

        /// <summary>
        /// Pattern.split with no limit drops trailing empty strings, so "a,b,," split on "," gives
        /// ["a","b"]; an empty input gives a single empty string.
        /// </summary>
        private static string[] splitRegex(string input, string regex)
        {
            return java.util.regex.Pattern.compile(regex).split(java.lang.CharSequence.Cast(input));
        }

        /// <summary>
        /// Pattern.matches requires the whole input to match, not just a substring.
        /// </summary>
        private static bool matchesRegex(string input, string regex)
        {
            return java.util.regex.Pattern.matches(regex, java.lang.CharSequence.Cast(input));
        }

        /// <summary>
        /// Strips every character at or below U+0020 from both ends, the way Java's String.trim
        /// does, so tabs, line breaks and other control characters go too. Other Unicode spaces
        /// such as U+3000 stay, which is why hasText trims those separately. Example: "\t a \n"
        /// becomes "a", and all-blank input becomes "". A null argument throws.
        /// </summary>
        private static string trimBlanks(string s)
        {
            int start = 0;
            int end = s.Length;
            while (start < end && s[start] <= ' ')
            {
                start++;
            }
            while (end > start && s[end - 1] <= ' ')
            {
                end--;
            }
            return s.Substring(start, end - start);
        }

        /// <summary>
        /// Gives .NET's ordinal IndexOf the Java indexOf rules: a negative start is treated as 0,
        /// and a start past the end returns -1 instead of throwing. The one exception is an empty
        /// value, which is found at source.Length. Example: ("abc", "", 5) returns 3.
        /// </summary>
        private static int indexOfOrdinal(string source, string value, int fromIndex)
        {
            if (fromIndex < 0)
            {
                fromIndex = 0;
            }
            if (fromIndex > source.Length)
            {
                return value.Length == 0 ? source.Length : -1;
            }
            return source.IndexOf(value, fromIndex, StringComparison.Ordinal);
        }

        /// <summary>
        /// Walks backward from the later of fromIndex or the last position where value still fits,
        /// comparing ordinally. Example: ("a.b.c", ".", 10) starts at 4, where 'c' fails, and
        /// returns 3. A value longer than the source makes the start negative, so the result is -1.
        /// </summary>
        private static int lastIndexOfOrdinal(string source, string value, int fromIndex)
        {
            int start = Math.Min(fromIndex, source.Length - value.Length);
            for (; start >= 0; start--)
            {
                if (string.CompareOrdinal(source, start, value, 0, value.Length) == 0)
                {
                    return start;
                }
            }
            return -1;
        }

        /// <summary>
        /// Strings get Java's String.hashCode, computed as hash = 31 * hash + char with wrapping
        /// arithmetic, so the hash is the same as on the Java side. For example, "ab" gives 31 * 97
        /// + 98 = 3105. Any other object uses its .NET GetHashCode, and a null argument throws,
        /// which is why getHashCode filters nulls first.
        /// </summary>
        private static int javaHashCode(object obj)
        {
            string s = obj as string;
            if (s == null)
            {
                return obj.GetHashCode();
            }
            int hash = 0;
            foreach (char ch in s)
            {
                hash = unchecked(31 * hash + ch);
            }
            return hash;
        }

        /// <summary>
        /// MessageFormat treats a single quote as a quoting character, so every quote is doubled
        /// first and apostrophes come out literally. For example, format("it's {0}", "x") gives
        /// "it's x". As a result, quotes cannot be used to escape braces in these patterns.
        /// </summary>
        public static string format(string pattern, params object[] arguments)
        {
            string escapedPattern = duplicateQuotes(pattern);
            return java.text.MessageFormat.format(escapedPattern, arguments);
        }

        public static string toUpper(string s)
        {
            return s == null ? null : s.ToUpperInvariant();
        }

        public static bool notEmpty(string str)
        {
            return !IsNullOrEmpty(str);
        }

        public static string nullToEmpty(string value)
        {
            return value == null ? "" : value;
        }

        /// <summary>
        /// Integer.parseInt accepts an optional sign followed by digits only, so null, "", " 5",
        /// "5.0" and values beyond int range all return defVal rather than throwing.
        /// </summary>
        public static int invParseInt(string val, int defVal)
        {
            try
            {
                if (notEmpty(val))
                {
                    return java.lang.Integer.parseInt(val);
                }
            }
            catch (java.lang.NumberFormatException)
            {
            }
            return defVal;
        }

        /// <summary>
        /// True only for "true" in any letter case or exactly "1"; "TRUE" is true, while "yes", "
        /// 1" and null are false.
        /// </summary>
        public static bool isTrue(string s)
        {
            return string.Equals(True, s, StringComparison.OrdinalIgnoreCase) || "1" == s;
        }

        public static string getShortProdcutName()
        {
            return JUIUtil.EMBEDDED_WINDOW ? com.daltedor.configurations.ProductUtils.ShortProdcutNameForOutlook : com.daltedor.configurations.ProductUtils.ShortProdcutNameForNotes;
        }

        public static bool IsNullOrEmpty(string str)
        {
            return string.IsNullOrEmpty(str);
        }

        /// <summary>
        /// Case-insensitive search from startIndex with no word-start restriction; see indexOf for
        /// how the lowercasing and search work.
        /// </summary>
        public static int indexOfCaseInsensitive(string source, string subStr, int startIndex)
        {
            return indexOf(source, subStr, startIndex, true, false);
        }

        public static bool startsWithIgnoreCase(string s1, string s2)
        {
            return s1 != null && s2 != null && s1.StartsWith(s2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Doubles each ampersand; unescapeUI turns "&amp;&amp;" back into "&amp;", while
        /// stripMnemonics drops ampersands entirely.
        /// </summary>
        public static string escapeUI(string s)
        {
            if (IsNullOrEmpty(s))
            {
                return s;
            }
            return s.Replace("&", "&&");
        }

        /// <summary>
        /// Returns the text after the last '|'. When there is no '|', LastIndexOf gives -1, so the
        /// whole name comes back; for example "a|b|c" gives "c". Null gives "".
        /// </summary>
        public static string getShortAccountName(string accountName)
        {
            if (accountName == null)
            {
                return "";
            }
            int separatorIndex = accountName.LastIndexOf('|');
            return accountName.Substring(separatorIndex + 1);
        }

        /// <summary>
        /// maxChars is first raised to at least the ellipsis length so the suffix always fits. Null
        /// gives "", and text no longer than the limit is returned unchanged. Otherwise the text is
        /// cut to maxChars - 3 characters plus "...", so ("abcdefgh", 6) gives "abc...".
        /// </summary>
        public static string shorten(string s, int maxChars)
        {
            maxChars = Math.Max(maxChars, Ellipsis.Length);
            if (s == null || s.Length <= maxChars)
            {
                return nullToEmpty(s);
            }
            return s.Substring(0, maxChars - Ellipsis.Length) + Ellipsis;
        }

        public static string toLower(string s)
        {
            return s == null ? null : s.ToLowerInvariant();
        }

        /// <summary>
        /// Removes repeated whole copies of strToTrim from both ends, the right end first. Example:
        /// ("--a--", "-") gives "a", and ("ababxab", "ab") gives "x".
        /// </summary>
        public static string trim(string origStr, string strToTrim)
        {
            string trimmed = trimRight(origStr, strToTrim);
            return trimLeft(trimmed, strToTrim);
        }

        /// <summary>
        /// Parses only the text before the first dot. A version without a dot, one that starts with
        /// a dot, or a non-numeric head all give 0; for example, "12.3" gives 12 but "7" gives 0. A
        /// null string throws.
        /// </summary>
        public static int getMajorVersion(string versionStr)
        {
            int dotIndex = versionStr.IndexOf('.');
            if (dotIndex > 0)
            {
                string major = versionStr.Substring(0, dotIndex);
                if (notEmpty(major))
                {
                    try
                    {
                        return java.lang.Integer.parseInt(major);
                    }
                    catch (java.lang.NumberFormatException)
                    {
                        return 0;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Splits the culture name from CultureUtils at each hyphen into language, country and
        /// variant, padding missing parts with "" and ignoring any past the third; a name "en-US"
        /// becomes Locale("en", "US", "").
        /// </summary>
        public static java.util.Locale getLocale(int lcid)
        {
            string name = com.daltedor.utils.CultureUtils.getName(lcid);
            string[] parts = splitRegex(name, "-");
            string language = parts[0];
            string country = parts.Length <= 1 ? "" : parts[1];
            string variant = parts.Length <= 2 ? "" : parts[2];
            return new java.util.Locale(language, country, variant);
        }

        public static java.util.Locale getLocale()
        {
            return getLocale(com.daltedor.utils.CultureUtils.getCurrentThreadLCID());
        }

        /// <summary>
        /// Replaces each key literally with its value, not as a regex, in the map's iteration
        /// order; a later entry therefore sees the text produced by earlier ones. Keys and values
        /// are cast to string.
        /// </summary>
        private static string replacePlaceHolders(string template, java.util.Map placeHolders)
        {
            java.util.Iterator entries = placeHolders.entrySet().iterator();
            while (entries.hasNext())
            {
                java.util.Map.Entry entry = (java.util.Map.Entry)entries.next();
                template = template.Replace((string)entry.getKey(), (string)entry.getValue());
            }
            return template;
        }

        /// <summary>
        /// Creates the file in the JVM temp directory, hands it to JFileUtil.deleteOnExit, writes
        /// the data as UTF-8 and returns the absolute path rather than the content.
        /// </summary>
        private static string createTempFile(string prefix, string suffix, string data)
        {
            java.io.File file = java.io.File.createTempFile(prefix, suffix);
            JFileUtil.deleteOnExit(file);
            java.io.BufferedWriter writer = new java.io.BufferedWriter(new java.io.OutputStreamWriter(new java.io.FileOutputStream(file.getAbsolutePath()), UTF8));
            writer.write(data);
            writer.close();
            return file.getAbsolutePath();
        }

        /// <summary>
        /// Builds a regex for an opening tag of this name, its text up to the first '&lt;', and the
        /// matching closing tag. The [^/] before '&gt;' skips self-closing tags, but it also needs
        /// one character after the name, so a bare "&lt;tag&gt;" does not match on its own. The tag
        /// name is inserted into the pattern as is and matched case-sensitively.
        /// </summary>
        internal static string tagStripper(string tag)
        {
            return format("<\\s*{0}[^>]*[^/]>[^<]*</{0}\\s*>", tag);
        }

        /// <summary>
        /// First rewrites "&lt;tag&gt;" to "&lt;tag &gt;" so that the [^/] in tagStripper has a
        /// character to match, then deletes each element. Example:
        /// ("a&lt;style&gt;x&lt;/style&gt;b", "style") becomes "a&lt;style &gt;x&lt;/style&gt;b"
        /// and then "ab". An element whose body contains '&lt;' is left in place.
        /// </summary>
        public static string stripTag(string input, string tag)
        {
            return replaceRegex(replaceRegex(input, format("<\\s*{0}>", tag), format("<{0} >", tag)), tagStripper(tag), "");
        }

        /// <summary>
        /// Null or empty input is returned unchanged without creating an Html2Text.
        /// </summary>
        public static string htmlToText(string input)
        {
            if (notEmpty(input))
            {
                return new Html2Text().getText(input);
            }
            return input;
        }

        /// <summary>
        /// Starts at the last position where strToTrim could sit and steps back one length at a
        /// time while a copy starts exactly there, then steps forward once to the cut point. Trace
        /// ("a--", "-"): positions 2 and 1 match, position 0 does not, so the cut is at 1 and the
        /// result is "a". For ("--", "-"), the position falls to -1, so the result is "".
        /// </summary>
        public static string trimRight(string origStr, string strToTrim)
        {
            if (IsNullOrEmpty(origStr) || IsNullOrEmpty(strToTrim))
            {
                return origStr;
            }
            if (origStr.Length < strToTrim.Length)
            {
                return origStr;
            }
            int position = origStr.Length - strToTrim.Length;
            while (position >= 0 && position == indexOfOrdinal(origStr, strToTrim, position))
            {
                position -= strToTrim.Length;
            }
            position += strToTrim.Length;
            return origStr.Substring(0, position);
        }

        /// <summary>
        /// Advances past each copy that begins exactly at the current position. At the end of the
        /// string indexOfOrdinal returns -1, so ("--", "-") stops at 2 and returns "".
        /// </summary>
        public static string trimLeft(string origStr, string strToTrim)
        {
            if (IsNullOrEmpty(origStr) || IsNullOrEmpty(strToTrim))
            {
                return origStr;
            }
            int position = 0;
            while (indexOfOrdinal(origStr, strToTrim, position) == position)
            {
                position += strToTrim.Length;
            }
            return origStr.Substring(position);
        }

        /// <summary>
        /// With ignoreCase, both strings are lowercased invariantly before an ordinal search. With
        /// wordStart, a hit counts only at index 0 or right after a separator from isWordSeparator;
        /// otherwise the search resumes one character later. Example: ("rebar bar", "bar", 0,
        /// false, true) rejects index 2, which follows 'e', and returns 6.
        /// </summary>
        public static int indexOf(string source, string subStr, int startIndex, bool ignoreCase, bool wordStart)
        {
            if (source == null)
            {
                return -1;
            }
            if (ignoreCase)
            {
                source = toLower(source);
                subStr = toLower(subStr);
            }
            while ((startIndex = indexOfOrdinal(source, subStr, startIndex)) >= 0)
            {
                if (!wordStart || startIndex == 0 || isWordSeparator(source[startIndex - 1]))
                {
                    return startIndex;
                }
                startIndex++;
            }
            return -1;
        }

        /// <summary>
        /// Java isSpaceChar covers Unicode space, line and paragraph separators but not control
        /// characters, so '\n' is listed explicitly and a tab does not separate words.
        /// </summary>
        private static bool isWordSeparator(char c)
        {
            return java.lang.Character.isSpaceChar(c) || c == '"' || c == '\'' || c == '.' || c == ',' || c == '\n';
        }

        /// <summary>
        /// Either a '\n' or a lone '\r' makes the text multiline.
        /// </summary>
        public static bool isMultiline(string str)
        {
            return notEmpty(str) && (str.IndexOf('\n') != -1 || str.IndexOf('\r') != -1);
        }

        private static string duplicateQuotes(string pattern)
        {
            return pattern.Replace("'", TwoQuotes);
        }

        /// <summary>
        /// When decimals are wanted, values under 10 get two digits, values under 100 get one and
        /// larger values get none. The actual formatting is done by Utils.format.
        /// </summary>
        private static string sizeFormatNumber(double n, bool showDecimalDigits)
        {
            int decimalDigits = 0;
            if (showDecimalDigits)
            {
                decimalDigits = n < 10d ? 2 : (n < 100d ? 1 : 0);
            }
            return com.daltedor.utils.Utils.format(n, decimalDigits, false);
        }

        /// <summary>
        /// Eight specific 4xx codes get their own message, any other 5xx code gets ServerError with
        /// the code, and codes below 300 give "" so that the caller's valOrDefault falls back.
        /// Every other code gets GeneralHttpError with the code. For example, 410 gives the general
        /// text with 410, and 200 gives "".
        /// </summary>
        private static string getLocalizedError(int statusCode)
        {
            switch (statusCode)
            {
                case 403:
                    return CommonMessages.Forbidden;
                case 404:
                    return CommonMessages.NotFound;
                case 407:
                    return CommonMessages.ProxyAuthRequired;
                case 401:
                    return CommonMessages.Unauthorized;
                case 409:
                    return CommonMessages.Conflict;
                case 408:
                    return CommonMessages.ClientTimeout;
                case 405:
                    return CommonMessages.BadMethod;
                case 400:
                    return CommonMessages.BadRequest;
                default:
                    if (statusCode >= 500 && statusCode < 600)
                    {
                        return format(CommonMessages.ServerError, java.lang.Integer.valueOf(statusCode));
                    }
                    return statusCode < 300 ? "" : format(CommonMessages.GeneralHttpError, java.lang.Integer.valueOf(statusCode));
            }
        }

        /// <summary>
        /// An empty string counts as missing, just like null; the object overload below treats only
        /// null as missing.
        /// </summary>
        public static string valOrDefault(string v1, string v2)
        {
            return notEmpty(v1) ? v1 : v2;
        }

        /// <summary>
        /// Walks the cause chain and remembers the first non-empty message. It stops when a later
        /// cause has a different non-empty message (case-insensitive), so only wrappers that repeat
        /// or omit the text are looked through. Each visited cause is tried as a web exception,
        /// mapped to an HTTP text or the web message, then as a socket error, then as an unknown
        /// host. Trace: "x" wrapping a null-message web 404 returns the not-found text, while "x"
        /// wrapping "y" returns "x". A null ex returns "".
        /// </summary>
        public static string getReadableMessage(Exception ex)
        {
            string message = null;
            string firstMessage = "";
            for (Exception cause = ex; IsNullOrEmpty(message) && cause != null; cause = cause.getCause())
            {
                string causeMessage = cause.getMessage();
                if (IsNullOrEmpty(firstMessage))
                {
                    firstMessage = causeMessage;
                }
                else if (notEmpty(causeMessage) && !string.Equals(firstMessage, causeMessage, StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }
                if (com.daltedor.utils.ExceptionUtils.isWebException(cause))
                {
                    message = valOrDefault(getLocalizedError(com.daltedor.utils.ExceptionUtils.getStatusCode(cause)), com.daltedor.utils.ExceptionUtils.getNetWebExceptionMessage(cause));
                }
                if (IsNullOrEmpty(message))
                {
                    message = com.daltedor.utils.ExceptionUtils.getNetSocketErrorMessage(cause);
                }
                if (IsNullOrEmpty(message) && cause is java.net.UnknownHostException)
                {
                    message = CommonMessages.UnknownHost;
                }
            }
            if (IsNullOrEmpty(message))
            {
                message = firstMessage;
            }
            return message;
        }

        /// <summary>
        /// Empty msg returns exMsg. Otherwise exMsg is appended after a line break and the
        /// MoreDetails label, but only if msg does not already contain that label, so calling this
        /// again on its own output does not stack details.
        /// </summary>
        public static string getMoreDetails(string exMsg, string msg)
        {
            if (IsNullOrEmpty(msg))
            {
                return exMsg;
            }
            if (notEmpty(exMsg) && msg.IndexOf(CommonMessages.MoreDetails, StringComparison.Ordinal) == -1)
            {
                return msg + "\n" + CommonMessages.MoreDetails + exMsg;
            }
            return msg;
        }

        public static string getMoreDetails(Exception ex, string msg)
        {
            return getMoreDetails(getReadableMessage(ex), msg);
        }

        /// <summary>
        /// Both strings are lowercased invariantly; a null on either side gives false, and an empty
        /// s2 is contained in any non-null s1.
        /// </summary>
        public static bool containsIgnoreCase(string s1, string s2)
        {
            string lower1 = toLower(s1);
            if (lower1 != null)
            {
                string lower2 = toLower(s2);
                return lower2 != null && lower1.Contains(lower2);
            }
            return false;
        }

        /// <summary>
        /// StringBuffer.append(Object) writes a null element as "null"; a null or empty array gives
        /// "". A string[] also binds here through array covariance, which is how
        /// getMultilineEmailFieldValue joins its lines.
        /// </summary>
        public static string join(string delim, params object[] arr)
        {
            java.lang.StringBuffer buffer = new java.lang.StringBuffer();
            if (arr != null && arr.Length > 0)
            {
                buffer.append(arr[0]);
                for (int i = 1; i < arr.Length; i++)
                {
                    buffer.append(delim);
                    buffer.append(arr[i]);
                }
            }
            return buffer.toString();
        }

        /// <summary>
        /// Parses the setting's text with invParseInt, so a missing or non-numeric value yields
        /// dflt.
        /// </summary>
        public static int toInt(com.daltedor.settings.ISettingsEnum enumVal, int dflt)
        {
            return invParseInt(enumVal.getValue(), dflt);
        }

        public static long invParseLong(string val, long defVal)
        {
            try
            {
                if (notEmpty(val))
                {
                    return java.lang.Long.parseLong(val);
                }
            }
            catch (java.lang.NumberFormatException)
            {
            }
            return defVal;
        }

        /// <summary>
        /// A null setting counts as false; the text must pass the string isTrue rule.
        /// </summary>
        public static bool isTrue(com.daltedor.settings.ISettingsEnum enumVal)
        {
            return enumVal != null && isTrue(enumVal.getValue());
        }

        public static bool isTrue(com.daltedor.utils.IPropertiesBase elem, string prop)
        {
            return elem != null && elem.isTrue(prop);
        }

        /// <summary>
        /// Passes the property text, or "" when elem is null, on with defVal to the
        /// string-and-default isTrue overload.
        /// </summary>
        public static bool isTrue(com.daltedor.utils.IPropertiesBase elem, string prop, bool defVal)
        {
            return isTrue(elem == null ? "" : elem.getString(prop), defVal);
        }

        /// <summary>
        /// Setting unescapeHtml always throws IllegalArgumentException. The HTML is encoded to
        /// UTF-8 bytes and the input source is told UTF-8, so the reader decodes with the same
        /// charset. Resetting the transformer first clears any parameters or output settings left
        /// from an earlier use of a reused instance. The reader's SAX events are transformed into a
        /// DOM, and its root node is returned.
        /// </summary>
        private static org.w3c.dom.Node internalParseHtml(string html, bool unescapeHtml, javax.xml.transform.Transformer transformer, org.xml.sax.XMLReader reader)
        {
            if (unescapeHtml)
            {
                throw new java.lang.IllegalArgumentException("unescapeHtml is not currently supported - had to remove commons.lang due to Fabrikam OSS requirements");
            }
            byte[] bytes = Encoding.UTF8.GetBytes(html);
            java.io.ByteArrayInputStream stream = new java.io.ByteArrayInputStream(bytes);
            javax.xml.transform.dom.DOMResult result = new javax.xml.transform.dom.DOMResult();
            org.xml.sax.InputSource source = new org.xml.sax.InputSource(stream);
            source.setEncoding(UTF8);
            transformer.reset();
            transformer.transform(new javax.xml.transform.sax.SAXSource(reader, source), result);
            return result.getNode();
        }

        /// <summary>
        /// Created on the first call and reused by every parser from createHtmlParser.
        /// </summary>
        private static org.ccil.cowan.tagsoup.HTMLSchema getHTMLSchema()
        {
            if (htmlSchema == null)
            {
                htmlSchema = new org.ccil.cowan.tagsoup.HTMLSchema();
            }
            return htmlSchema;
        }

        /// <summary>
        /// Reads the field through reflection with a null instance, so only a public static field
        /// can succeed. Any failure, including a missing field, an instance field or a value that
        /// is not a string, returns defVal. An empty field name returns null rather than defVal.
        /// </summary>
        public static string getPublicStaticFieldStringValue(java.lang.Class clazz, string fieldName, string defVal)
        {
            try
            {
                if (IsNullOrEmpty(fieldName))
                {
                    return null;
                }
                return (string)clazz.getField(fieldName).get(null);
            }
            catch (Exception)
            {
                return defVal;
            }
        }

        public static string removeTimeFromDateString(string date)
        {
            return replaceRegex(date, TIME_REGEX_PATTERN_START, "");
        }

        public static char getDirectionMark()
        {
            return com.daltedor.utils.Utils.IsRightToLeft() ? RightToLeftMark : LeftToRightMark;
        }

        /// <summary>
        /// Prefixes the left-to-right embedding mark only while the UI direction from
        /// Utils.IsRightToLeft is right-to-left; otherwise the string is returned as is.
        /// </summary>
        public static string useLeftToRightEmbedding(string str)
        {
            return com.daltedor.utils.Utils.IsRightToLeft() ? LeftToRightEmbedding + str : str;
        }

        /// <summary>
        /// Unlike the left-to-right variant, this one decides from the string's own content through
        /// Utils.isRTLString, not from the UI direction.
        /// </summary>
        public static string useRightToLeftEmbedding(string str)
        {
            bool isRightToLeft = com.daltedor.utils.Utils.isRTLString(str);
            return isRightToLeft ? RightToLeftEmbedding + str : str;
        }

        /// <summary>
        /// The lock serializes use of the shared formatter; output has millisecond precision, a
        /// literal T separator and no zone designator.
        /// </summary>
        public static string getISO8601Date(java.util.Date dt)
        {
            lock (formatter)
            {
                return formatter.format(dt);
            }
        }

        /// <summary>
        /// Uses the same lock and pattern, so it reads back exactly what getISO8601Date writes;
        /// text that does not fit throws java.text.ParseException.
        /// </summary>
        public static java.util.Date parseISO8601Date(string strISODate)
        {
            lock (formatter)
            {
                return formatter.parse(strISODate);
            }
        }

        public static bool isXP()
        {
            return org.eclipse.swt.@internal.win32.OS.WIN32_MAJOR < 6;
        }

        /// <summary>
        /// Overwrites the static locale read by all the getRegional* methods; formats obtained
        /// afterwards pick up the new locale.
        /// </summary>
        internal static void setRegionalLocale(int lcid)
        {
            RegionalLocale = getLocale(lcid);
        }

        /// <summary>
        /// Language of the current thread's culture, not of RegionalLocale.
        /// </summary>
        public static string getLanguage()
        {
            return getLocale().getLanguage();
        }

        public static java.util.Locale getRegionalLocale()
        {
            return RegionalLocale;
        }

        /// <summary>
        /// This and the other regional format methods build the format from RegionalLocale at call
        /// time, so each reflects the most recent setRegionalLocale.
        /// </summary>
        public static java.text.NumberFormat getRegionalNumberFormat()
        {
            return java.text.NumberFormat.getNumberInstance(RegionalLocale);
        }

        public static java.text.NumberFormat getRegionalPercentFormat()
        {
            return java.text.NumberFormat.getPercentInstance(RegionalLocale);
        }

        /// <summary>
        /// Returns the path of a temporary .html file holding the filled template, not the HTML
        /// itself.
        /// </summary>
        public static string getHtmlFromTemplate(string template, java.util.Map placeHolders)
        {
            string html = replacePlaceHolders(template, placeHolders);
            return createTempFile("tmp", ".html", html);
        }

        /// <summary>
        /// Shortening happens before escaping, so doubled ampersands can exceed maxChars;
        /// ("a&amp;b", 3, true) stays whole at length 3 and then becomes "a&amp;&amp;b".
        /// </summary>
        public static string shorten(string s, int maxChars, bool escapeUI)
        {
            s = shorten(s, maxChars);
            return escapeUI ? JTextUtil.escapeUI(s) : s;
        }

        public static string shorten(string s)
        {
            return shorten(s, SHORTEN_FILE_NAME_LENGTH_DEFAULT);
        }

        public static java.text.NumberFormat getRegionalCurrencyFormat()
        {
            return java.text.NumberFormat.getCurrencyInstance(RegionalLocale);
        }

        public static java.text.DateFormat getRegionalDateFormat(int style)
        {
            return java.text.DateFormat.getDateInstance(style, RegionalLocale);
        }

        public static java.text.DateFormat getRegionalTimeFormat(int style)
        {
            return java.text.DateFormat.getTimeInstance(style, RegionalLocale);
        }

        public static java.text.DateFormat getRegionalDateTimeFormat(int dateStyle, int timStyle)
        {
            return java.text.DateFormat.getDateTimeInstance(dateStyle, timStyle, RegionalLocale);
        }

        public static bool hasText(string txt)
        {
            return txt != null && trimBlanks(trim(txt, IdeographicSpace)) != "";
        }

        /// <summary>
        /// A null sorts before any non-null value and two nulls compare equal; otherwise o1's
        /// CompareTo decides.
        /// </summary>
        public static int compare(IComparable o1, object o2)
        {
            if (o1 == null)
            {
                return o2 != null ? -1 : 0;
            }
            return o2 == null ? 1 : o1.CompareTo(o2);
        }

        public static bool notEmpty(java.lang.StringBuffer strBuilder)
        {
            return strBuilder != null && strBuilder.length() > 0;
        }

        /// <summary>
        /// Converts b to a's case: lowercase when a is lowercase, otherwise uppercase. Both ('a',
        /// 'A') and ('A', 'a') give true, and characters without case compare as they are.
        /// </summary>
        public static bool equalCaseInsensitive(char a, char b)
        {
            bool equal = a == b;
            if (!equal)
            {
                if (java.lang.Character.isLowerCase(a))
                {
                    equal = a == java.lang.Character.toLowerCase(b);
                }
                else
                {
                    equal = a == java.lang.Character.toUpperCase(b);
                }
            }
            return equal;
        }

        /// <summary>
        /// Script and style elements are removed with their contents before conversion, so their
        /// code does not show up in the text.
        /// </summary>
        public static string stripHtmlToText(string input)
        {
            return htmlToText(stripTag(stripTag(input, "script"), "style"));
        }

        /// <summary>
        /// Decodes the bytes as UTF-16 little-endian and cuts at the first NUL character, so bytes
        /// from a fixed-size buffer holding a NUL-terminated wide string come back without the
        /// padding.
        /// </summary>
        public static string getUniStringFromByteArray(byte[] arrExeName)
        {
            string result = Encoding.Unicode.GetString(arrExeName);
            for (int i = 0; i < result.Length; i++)
            {
                if (result[i] == '\0')
                {
                    result = result.Substring(0, i);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// The splitter is a regular expression, not literal text, and trailing empty pieces are
        /// dropped. Example: ("a , b ,", ",") gives ["a", "b"]. Empty or null input gives an empty
        /// array rather than one empty string.
        /// </summary>
        public static string[] splitAndTrim(string val, string splitter)
        {
            if (IsNullOrEmpty(val))
            {
                return new string[0];
            }
            string[] parts = splitRegex(val, splitter);
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = trimBlanks(parts[i]);
            }
            return parts;
        }

        /// <summary>
        /// Returns the part before the first '@'. A name without '@' gives "" rather than the whole
        /// name, so "user@host" gives "user" and "user" gives "".
        /// </summary>
        public static string getUserName(string userName)
        {
            if (userName == null)
            {
                return "";
            }
            int atIndex = userName.IndexOf('@');
            if (-1 == atIndex)
            {
                return "";
            }
            return userName.Substring(0, atIndex);
        }

        public static string[] splitUserNameAndDomain(string userName)
        {
            int separatorIndex = userName.IndexOf('\\');
            string user = "";
            string domain = "";
            if (separatorIndex != -1)
            {
                user = userName.Substring(separatorIndex + 1);
                domain = userName.Substring(0, separatorIndex);
            }
            else
            {
                separatorIndex = userName.IndexOf('@');
                if (separatorIndex != -1)
                {
                    domain = userName.Substring(separatorIndex + 1);
                    user = userName.Substring(0, separatorIndex);
                }
                else
                {
                    separatorIndex = userName.IndexOf(':');
                    if (separatorIndex != -1)
                    {
                        user = userName.Substring(separatorIndex + 1);
                        domain = userName.Substring(0, separatorIndex);
                    }
                    else
                    {
                        user = userName;
                    }
                }
            }
            return new string[] { user, domain };
        }

        /// <summary>
        /// Java's \s covers only ASCII whitespace by default, so non-breaking and ideographic
        /// spaces survive; null is returned unchanged.
        /// </summary>
        public static string removeWhiteSpace(string str)
        {
            if (str == null)
            {
                return str;
            }
            return whitespacePattern.matcher(java.lang.CharSequence.Cast(str)).replaceAll("");
        }

        /// <summary>
        /// Turns a delimiter into the regex that the split helpers expect. A space becomes a run of
        /// whitespace, and a backslash is escaped. Any other delimiter comes back unchanged and is
        /// then read as a pattern.
        /// </summary>
        public static string getSplitDelimiter(string delimiter)
        {
            if (delimiter == " ")
            {
                return RegExSpace;
            }
            return delimiter == "\\" ? "\\\\" : delimiter;
        }

        /// <summary>
        /// Returns a new array of blank-trimmed strings and leaves the input untouched; a null
        /// array gives null.
        /// </summary>
        public static string[] trim(string[] values)
        {
            if (values == null)
            {
                return null;
            }
            string[] trimmed = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                trimmed[i] = trimBlanks(values[i]);
            }
            return trimmed;
        }

        /// <summary>
        /// Only the caption goes through Utils.HtmlEncode, and only when encode is set; the link
        /// text is placed between the quotes as given.
        /// </summary>
        public static string buildHtmlLink(string link, string caption, bool encode)
        {
            java.lang.StringBuffer buffer = new java.lang.StringBuffer();
            buffer.append("<A href=\"");
            buffer.append(link);
            buffer.append("\">");
            buffer.append(encode ? com.daltedor.utils.Utils.HtmlEncode(caption) : caption);
            buffer.append("</A>");
            return buffer.toString();
        }

        public static int indexOfCaseInsensitive(string source, string subStr)
        {
            return indexOfCaseInsensitive(source, subStr, 0);
        }

        public static string[] toStringArray(params object[] val)
        {
            string[] result = new string[val.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = val[i].ToString();
            }
            return result;
        }

        /// <summary>
        /// The platform separator is first collapsed to "\n" so that a Windows CRLF yields one
        /// space, not two. Any remaining '\n' or '\r' then becomes a space. On Windows, "a\r\nb"
        /// gives "a b".
        /// </summary>
        public static string toSingleLine(string str)
        {
            if (!isMultiline(str))
            {
                return str;
            }
            return str.Replace(NewLine, "\n").Replace('\n', ' ').Replace('\r', ' ');
        }

        /// <summary>
        /// Strips one pair of double quotes only when the text both starts and ends with one and is
        /// at least two characters long. So "\"\"" gives "", while a lone "\"" is returned
        /// unchanged.
        /// </summary>
        public static string unquote(string s)
        {
            if (IsNullOrEmpty(s) || s.Length == 1 || !s.StartsWith("\"", StringComparison.Ordinal) || !s.EndsWith("\"", StringComparison.Ordinal))
            {
                return s;
            }
            return s.Substring(1, s.Length - 2);
        }

        /// <summary>
        /// Wraps the text in double quotes without escaping any quotes inside; null stays null.
        /// </summary>
        public static string quote(string s)
        {
            return s == null ? s : "\"" + s + "\"";
        }

        /// <summary>
        /// Removes every ampersand, including each half of an escaped "&amp;&amp;".
        /// </summary>
        public static string stripMnemonics(string s)
        {
            if (IsNullOrEmpty(s))
            {
                return s;
            }
            return s.Replace("&", "");
        }

        public static string unescapeUI(string s)
        {
            if (IsNullOrEmpty(s))
            {
                return s;
            }
            return s.Replace("&&", "&");
        }

        /// <summary>
        /// Returns the text before the first ordinal match, or the whole string when termStr is
        /// absent; an empty termStr matches at 0 and gives "".
        /// </summary>
        public static string substringBefore(string str, string termStr)
        {
            int termIndex = str.IndexOf(termStr, StringComparison.Ordinal);
            return termIndex >= 0 ? str.Substring(0, termIndex) : str;
        }

        public static java.lang.StringBuilder appendFormat(java.lang.StringBuilder builder, string pattern, params object[] arguments)
        {
            return builder.append(format(pattern, arguments));
        }

        /// <summary>
        /// Formats with the same quote doubling as format, then doubles the ampersands in the
        /// result, so '&amp;' characters coming from arguments also display literally.
        /// </summary>
        public static string escapeFormat(string pattern, params object[] arguments)
        {
            string escapedPattern = duplicateQuotes(pattern);
            return escapeUI(java.text.MessageFormat.format(escapedPattern, arguments));
        }

        /// <summary>
        /// Divides the absolute size by 1024 once per unit and stops at the first value under 1024;
        /// gigabytes are the top unit, so larger sizes show as more than 1024 GB. Bytes and
        /// kilobytes are shown without decimals, megabytes and gigabytes with sizeFormatNumber's
        /// precision. Example: 5242880 reaches 5 after two divisions, and because that is under 10,
        /// two decimals are requested with the MegaBytes label. The sign of a negative size is not
        /// shown.
        /// </summary>
        public static string formatSize(long size)
        {
            double unit = 1024d;
            double value = java.lang.Math.abs(size);
            try
            {
                if (value < unit)
                {
                    return sizeFormatNumber(value, false) + CommonMessages.Bytes;
                }
                value = value / unit;
                if (value < unit)
                {
                    return sizeFormatNumber(value, false) + CommonMessages.KiloBytes;
                }
                value = value / unit;
                if (value < unit)
                {
                    return sizeFormatNumber(value, true) + CommonMessages.MegaBytes;
                }
                value = value / unit;
                return sizeFormatNumber(value, true) + CommonMessages.GigaBytes;
            }
            catch (Exception e)
            {
                Log.log(java.util.logging.Level.SEVERE, "formatSize failure", e);
                return "";
            }
        }

        /// <summary>
        /// Uppercases only the first character, using the current culture's ToUpper; the rest is
        /// left as is.
        /// </summary>
        public static string capitalize(string inputString)
        {
            if (IsNullOrEmpty(inputString))
            {
                return inputString;
            }
            return inputString.Substring(0, 1).ToUpper() + inputString.Substring(1);
        }

        /// <summary>
        /// Puts a backslash before every occurrence of the given text; backslashes already in the
        /// url are not doubled.
        /// </summary>
        public static string escapeCharacter(string url, string @string)
        {
            return url.Replace(@string, "\\" + @string);
        }

        /// <summary>
        /// The whole string must consist of characters from U+0020 through U+00FF, or from U+0024
        /// when allChars is false. That narrower range excludes space, '!', '"' and '#'. An empty
        /// string fails because the pattern needs at least one character.
        /// </summary>
        public static bool isPrintableASCII(string str, bool allChars)
        {
            return allChars ? matchesRegex(str, "[\\x20-\\xFF]+") : matchesRegex(str, "[\\x24-\\xFF]+");
        }

        /// <summary>
        /// Fills the ConnectionFailed text with the site, then appends the readable exception
        /// message unless that text already contains the MoreDetails label.
        /// </summary>
        public static string getLocalizedError(Exception ex, string site)
        {
            return getMoreDetails(ex, format(CommonMessages.ConnectionFailed, site));
        }

        public static string getProdcutName()
        {
            return JUIUtil.EMBEDDED_WINDOW ? com.daltedor.configurations.ProductUtils.ProdcutNameForOutlook : com.daltedor.configurations.ProductUtils.ProdcutNameForNotes;
        }

        public static bool endsWithIgnoreCase(string s1, string s2)
        {
            return s1 != null && s2 != null && s1.EndsWith(s2, StringComparison.OrdinalIgnoreCase);
        }

        public static string nullOrEmptyToEmptyValue(string value)
        {
            return IsNullOrEmpty(value) ? CommonMessages.EmptyValue : value;
        }

        /// <summary>
        /// True as soon as one candidate is a case-insensitive substring of s1; an empty candidate
        /// array gives false.
        /// </summary>
        public static bool containsAnyIgnoreCase(string s1, string[] s2)
        {
            foreach (string candidate in s2)
            {
                if (containsIgnoreCase(s1, candidate))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the string overload, this compares whole elements for case-insensitive equality,
        /// not substrings; a null element matches a null str.
        /// </summary>
        public static bool containsIgnoreCase(string[] array, string str)
        {
            foreach (string item in array)
            {
                if (string.Equals(item, str, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static object nullToEmpty(object value)
        {
            return value == null ? "" : value;
        }

        public static string join(string delim, java.util.Collection list)
        {
            return join(delim, list.toArray());
        }

        /// <summary>
        /// Adds a line break after every ';', trims each resulting line and rejoins with the
        /// platform separator. Trace: "a; b;c" becomes "a;", "b;" and "c" on separate lines.
        /// </summary>
        public static string getMultilineEmailFieldValue(string value)
        {
            if (IsNullOrEmpty(value))
            {
                return value;
            }
            string result = value.Replace(";", ";" + NewLine);
            string[] lines = splitRegex(result, NewLine);
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = trimBlanks(lines[i]);
            }
            result = join(NewLine, lines);
            return result;
        }

        /// <summary>
        /// The character class matches only '\r', so a CRLF break is split at the CR and the
        /// leftover '\n' is removed by trimBlanks. For example, "a\r\nb" becomes "a b", while a
        /// lone '\n' inside a line stays.
        /// </summary>
        public static string omitNewlines(string value)
        {
            string[] lines = splitRegex(value, "[\\\r]");
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i] = trimBlanks(lines[i]);
            }
            value = join(" ", lines);
            return value;
        }

        /// <summary>
        /// These overloads store Java's String.valueOf text: a bool as "true" or "false", which
        /// isTrue reads back, and a double in Java notation such as "1.0E10".
        /// </summary>
        public static void setValue(com.daltedor.settings.ISettingsEnum enumVal, int value)
        {
            enumVal.setValue(java.lang.String.valueOf(value));
        }

        public static void setValue(com.daltedor.settings.ISettingsEnum enumVal, long value)
        {
            enumVal.setValue(java.lang.String.valueOf(value));
        }

        public static void setValue(com.daltedor.settings.ISettingsEnum enumVal, bool value)
        {
            enumVal.setValue(java.lang.String.valueOf(value));
        }

        public static void setValue(com.daltedor.settings.ISettingsEnum enumVal, double value)
        {
            enumVal.setValue(java.lang.String.valueOf(value));
        }

        public static int toInt(com.daltedor.settings.ISettingsEnum enumVal)
        {
            return toInt(enumVal, 0);
        }

        public static long toLong(com.daltedor.settings.ISettingsEnum enumVal)
        {
            return invParseLong(enumVal.getValue(), 0L);
        }

        /// <summary>
        /// Parsing is left to Utils.parseDouble.
        /// </summary>
        public static double toDouble(com.daltedor.settings.ISettingsEnum enumVal)
        {
            return com.daltedor.utils.Utils.parseDouble(enumVal.getValue());
        }

        /// <summary>
        /// A null setting, or any text other than a true value, counts as false here.
        /// </summary>
        public static bool isFalse(com.daltedor.settings.ISettingsEnum enumVal)
        {
            return !isTrue(enumVal);
        }

        public static bool notEmpty(com.daltedor.utils.IPropertiesBase elem, string prop)
        {
            return elem != null && notEmpty(elem.getString(prop));
        }

        /// <summary>
        /// Requires at least one element, checked with JColl.hasElements, and a non-empty value for
        /// prop on every element; the first empty one returns false.
        /// </summary>
        public static bool notEmpty(com.daltedor.utils.IPropertiesBase[] elems, string prop)
        {
            if (!com.daltedor.common.collections.JColl.hasElements(elems))
            {
                return false;
            }
            foreach (com.daltedor.utils.IPropertiesBase elem in elems)
            {
                if (IsNullOrEmpty(elem.getString(prop)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A null element or an empty property list gives false; the first true property returns
        /// true.
        /// </summary>
        public static bool isTrueForAny(com.daltedor.utils.IPropertiesBase elem, params string[] props)
        {
            if (elem == null)
            {
                return false;
            }
            foreach (string prop in props)
            {
                if (elem.isTrue(prop))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null element gives false, but an empty property list gives true because no property
        /// fails.
        /// </summary>
        public static bool isTrueForAll(com.daltedor.utils.IPropertiesBase elem, params string[] props)
        {
            if (elem == null)
            {
                return false;
            }
            foreach (string prop in props)
            {
                if (!elem.isTrue(prop))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A null element gives true, since isTrue(elem, prop) is false for it.
        /// </summary>
        public static bool isFalse(com.daltedor.utils.IPropertiesBase elem, string prop)
        {
            return !isTrue(elem, prop);
        }

        /// <summary>
        /// True only when none of the properties is true; a null element or an empty list also
        /// gives true.
        /// </summary>
        public static bool isFalse(com.daltedor.utils.IPropertiesBase elem, params string[] props)
        {
            if (elem == null)
            {
                return true;
            }
            foreach (string prop in props)
            {
                if (elem.isTrue(prop))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The default is flipped before the call and the answer negated, so whenever isTrue yields
        /// its default argument, this returns defVal.
        /// </summary>
        public static bool isFalse(com.daltedor.utils.IPropertiesBase elem, string prop, bool defVal)
        {
            return !isTrue(elem, prop, !defVal);
        }

        public static bool isFalse(string s, bool defVal)
        {
            return !isTrue(s, !defVal);
        }

        public static bool isFalse(string s)
        {
            return !isTrue(s);
        }

        /// <summary>
        /// null and "" count as equal to each other; otherwise this is an ordinal comparison.
        /// </summary>
        public static bool emptyEquals(string obj1, string obj2)
        {
            return IsNullOrEmpty(obj1) ? IsNullOrEmpty(obj2) : obj1 == obj2;
        }

        public static bool notEmptyEquals(string obj1, string obj2)
        {
            return notEmpty(obj1) && obj1 == obj2;
        }

        /// <summary>
        /// Null equals nothing here, not even another null.
        /// </summary>
        public static bool equalsAndNotNull(object obj1, object obj2)
        {
            return obj1 != null && obj1.Equals(obj2);
        }

        /// <summary>
        /// Two nulls are equal; otherwise obj1's Equals decides.
        /// </summary>
        public static bool nullEquals(object obj1, object obj2)
        {
            return obj1 != null ? obj1.Equals(obj2) : obj2 == null;
        }

        /// <summary>
        /// Exact negation of nullEquals, including the null cases.
        /// </summary>
        public static bool notEquals(object obj1, object obj2)
        {
            if (obj1 == null)
            {
                return obj2 != null;
            }
            return !obj1.Equals(obj2);
        }

        public static bool nullEqualsIgnoreCase(string str1, string str2)
        {
            return str1 != null ? string.Equals(str1, str2, StringComparison.OrdinalIgnoreCase) : str2 == null;
        }

        /// <summary>
        /// null and "" match each other; otherwise this is an ordinal case-insensitive comparison.
        /// </summary>
        public static bool emptyEqualsIgnoreCase(string str1, string str2)
        {
            return notEmpty(str1) ? string.Equals(str1, str2, StringComparison.OrdinalIgnoreCase) : IsNullOrEmpty(str2);
        }

        public static bool notEmptyEqualsIgnoreCase(string str1, string str2)
        {
            return notEmpty(str1) && string.Equals(str1, str2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// When either string is null, the result is true only if both are; otherwise this is an
        /// ordinal substring test, so "" is contained in any non-null string.
        /// </summary>
        public static bool nullContains(string str1, string str2)
        {
            if (str1 == null || str2 == null)
            {
                return (object)str1 == (object)str2;
            }
            return str1.Contains(str2);
        }

        /// <summary>
        /// Only null counts as missing, so "" is kept. Calls with string-typed arguments bind to
        /// the string overload, which also treats "" as missing.
        /// </summary>
        public static object valOrDefault(object v1, object v2)
        {
            return v1 == null ? v2 : v1;
        }

        /// <summary>
        /// Nulls and empty strings are skipped, so they leave the hash unchanged. Each other value
        /// multiplies the running 64-bit hash by 2^19 - 1 and adds its Java-compatible hash, and
        /// the high 32 bits are then folded into the low. Trace: ("a") gives 524288 - 1 + 97 =
        /// 524384, and ("a", null, "") gives the same.
        /// </summary>
        public static int getHashCode(params object[] objs)
        {
            long hash = 1L;
            foreach (object obj in objs)
            {
                if (obj != null)
                {
                    if (obj is string && ((string)obj).Length == 0)
                    {
                        continue;
                    }
                    hash = (hash << 19) - hash;
                    hash += javaHashCode(obj);
                }
            }
            return (int)(hash + (hash >> 32));
        }

        /// <summary>
        /// While the flag is set, the thread's context class loader is switched to JTextUtil's Java
        /// class loader for the transform. Any loader lookup made during parsing therefore sees
        /// that loader, and the previous loader is restored in finally. A failure to switch or to
        /// restore is logged and turns the swap off for all later calls. A TransformerException
        /// returns null, while other exceptions, such as the one for unescapeHtml, propagate.
        /// </summary>
        public static org.w3c.dom.Node ParseHtml(string html, bool unescapeHtml, javax.xml.transform.Transformer transformer, org.xml.sax.XMLReader reader)
        {
            bool restoreClassLoader = false;
            java.lang.ClassLoader previousClassLoader = null;
            try
            {
                if (setContextClassLoaderWithinParseHtml)
                {
                    previousClassLoader = java.lang.Thread.currentThread().getContextClassLoader();
                    java.lang.Thread.currentThread().setContextClassLoader(ikvm.runtime.Util.getClassFromTypeHandle(typeof(JTextUtil).TypeHandle).getClassLoader());
                    restoreClassLoader = true;
                }
            }
            catch (Exception e)
            {
                Log.log(java.util.logging.Level.SEVERE, "Failed to set context class loader. Need more privilidges?", e);
                setContextClassLoaderWithinParseHtml = false;
            }
            try
            {
                return internalParseHtml(html, unescapeHtml, transformer, reader);
            }
            catch (javax.xml.transform.TransformerException)
            {
                return null;
            }
            finally
            {
                try
                {
                    if (restoreClassLoader)
                    {
                        java.lang.Thread.currentThread().setContextClassLoader(previousClassLoader);
                    }
                }
                catch (Exception e)
                {
                    Log.log(java.util.logging.Level.SEVERE, "Failed to reset context class loader. Need more privilidges?", e);
                    setContextClassLoaderWithinParseHtml = false;
                }
            }
        }

        /// <summary>
        /// Created once through TransformerFactory.newInstance, which picks the implementation by
        /// the standard JAXP lookup, and returned on every later call.
        /// </summary>
        public static javax.xml.transform.TransformerFactory getTransformerFactory()
        {
            if (tranformerFactory == null)
            {
                tranformerFactory = javax.xml.transform.TransformerFactory.newInstance();
            }
            return tranformerFactory;
        }

        /// <summary>
        /// Each call makes a new TagSoup parser that shares the cached schema and uses
        /// HTMLScanner2. Namespace processing is turned off, so element names reach the DOM
        /// unqualified.
        /// </summary>
        public static org.xml.sax.XMLReader createHtmlParser()
        {
            org.ccil.cowan.tagsoup.Parser parser = new org.ccil.cowan.tagsoup.Parser();
            parser.setProperty("http://www.ccil.org/~cowan/tagsoup/properties/schema", getHTMLSchema());
            parser.setProperty("http://www.ccil.org/~cowan/tagsoup/properties/scanner", new HTMLScanner2());
            parser.setFeature("http://xml.org/sax/features/namespaces", false);
            parser.setFeature("http://xml.org/sax/features/namespace-prefixes", false);
            return parser;
        }

        /// <summary>
        /// Maps each class's public fields by name, narrows both maps with
        /// StaticStringFieldPredicate through JColl.filter, and then copies each shared name's
        /// static value from source to target. The first field that refuses assignment, such as a
        /// final one, throws IllegalAccessException; that ends the loop, and the error is logged.
        /// </summary>
        public static void copyStringProperties(java.lang.Class source, java.lang.Class target)
        {
            com.daltedor.common.collections.Transformer nameTransformer = new FieldNameTransformer();
            com.daltedor.common.collections.Predicate staticStringFilter = new StaticStringFieldPredicate();
            java.util.Map sourceFields = com.daltedor.common.collections.JColl.addAll(new java.util.HashMap(), source.getFields(), nameTransformer);
            com.daltedor.common.collections.JColl.filter(sourceFields.values(), staticStringFilter);
            java.util.Map targetFields = com.daltedor.common.collections.JColl.addAll(new java.util.HashMap(), target.getFields(), nameTransformer);
            com.daltedor.common.collections.JColl.filter(targetFields.values(), staticStringFilter);
            try
            {
                java.util.Iterator names = com.daltedor.common.collections.JColl.intersection(sourceFields.keySet(), targetFields.keySet()).iterator();
                while (names.hasNext())
                {
                    string name = (string)names.next();
                    java.lang.reflect.Field targetField = (java.lang.reflect.Field)targetFields.get(name);
                    java.lang.reflect.Field sourceField = (java.lang.reflect.Field)sourceFields.get(name);
                    targetField.set(null, sourceField.get(null));
                }
            }
            catch (java.lang.IllegalAccessException e)
            {
                Log.log(java.util.logging.Level.SEVERE, format("Unable to copy string properties from {0} to {1}.", source.getName(), target.getName()), e);
            }
        }

        /// <summary>
        /// Returns the earliest position at or after fromIndex where any candidate occurs; null or
        /// empty candidates give -1. Example: ("a;b,c", [",", ";"], 0) returns 1.
        /// </summary>
        public static int indexOf(string text, string[] strs, int fromIndex)
        {
            int result = -1;
            if (com.daltedor.common.collections.JColl.isNullOrEmpty(strs))
            {
                return result;
            }
            for (int i = 0; i < strs.Length; i++)
            {
                int found = indexOfOrdinal(text, strs[i], fromIndex);
                if (found >= 0)
                {
                    if (result < 0 || result > found)
                    {
                        result = found;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the greatest start position at or before fromIndex over all candidates, or -1
        /// when none is found. Example: ("a;b,c", [",", ";"], 10) returns 3.
        /// </summary>
        public static int lastIndexOf(string text, string[] strs, int fromIndex)
        {
            int result = -1;
            if (com.daltedor.common.collections.JColl.isNullOrEmpty(strs))
            {
                return result;
            }
            for (int i = 0; i < strs.Length; i++)
            {
                int found = lastIndexOfOrdinal(text, strs[i], fromIndex);
                if (result < found)
                {
                    result = found;
                }
            }
            return result;
        }

        public static string[] split(string text, string[] strs, bool removeEmptyEntries)
        {
            return com.daltedor.utils.Utils.Split(text, strs, removeEmptyEntries);
        }

        /// <summary>
        /// When no value is found, this logs and returns the field name between pipes, so missing
        /// text shows up visibly, for example "|Title|"; an empty name gives "||".
        /// </summary>
        public static string getPublicStaticFieldStringValue(java.lang.Class clazz, string fieldName)
        {
            string value = getPublicStaticFieldStringValue(clazz, fieldName, null);
            if (value != null)
            {
                return value;
            }
            Log.log(java.util.logging.Level.SEVERE, format("Cannot file field {0}.{1}", clazz.getName(), fieldName));
            return "|" + fieldName + "|";
        }

        /// <summary>
        /// Cuts to max characters without adding an ellipsis, unlike shorten; null is returned as
        /// is.
        /// </summary>
        public static string cut(string original, int max)
        {
            if (original == null)
            {
                return original;
            }
            int length = original.Length;
            return length <= max ? original : original.Substring(0, max);
        }

        /// <summary>
        /// Appends " (email)" unless the display name already contains the email
        /// case-insensitively; ("Team A", "a@b") gives "Team A (a@b)".
        /// </summary>
        public static string addEmailToDisplayName(string dispName, string email)
        {
            if (toLower(dispName).Contains(toLower(email)))
            {
                return dispName;
            }
            return format("{0} ({1})", dispName, email);
        }

        /// <summary>
        /// Platform line breaks become spaces, and the text is trimmed and split at single spaces.
        /// Each word is appended with a trailing space. A break is added once the whole buffer,
        /// earlier breaks included, reaches wrapLen times the current line count. Trace with
        /// wrapLen 5 and a one-character separator on "ab cd ef": breaks come after "cd " at length
        /// 6 and after "ef " at length 10. The result ends with a space and a break.
        /// </summary>
        public static string wrapToSingleLineString(string s, int wrapLen)
        {
            int lineCount = 1;
            java.lang.StringBuilder builder = new java.lang.StringBuilder();
            string[] words = splitRegex(trimBlanks(replaceRegex(s, NewLine, " ")), " ");
            foreach (string word in words)
            {
                builder.append(word);
                builder.append(" ");
                if (builder.length() >= wrapLen * lineCount)
                {
                    builder.append(NewLine);
                    lineCount++;
                }
            }
            return builder.toString();
        }

        /// <summary>
        /// what is used both as the split regex and as the text put back between parts, so the two
        /// agree only when it has no regex metacharacters. After each part, a break is added when
        /// the length since the last separator, plus 5, exceeds wrapLen. With no break yet,
        /// lastIndexOf gives -1. Trace with wrapLen 10 and "abc,def" split on ",": after "abc," the
        /// value is 4 + 5 + 1 = 10, so no break; after "abc,def" it is 13, so a break follows.
        /// </summary>
        public static string wrapToMultiLineString(string s, string what, int wrapLen)
        {
            if (IsNullOrEmpty(s))
            {
                return s;
            }
            java.lang.StringBuilder builder = new java.lang.StringBuilder();
            string[] parts = splitRegex(trimBlanks(s), what);
            for (int i = 0; i < parts.Length; i++)
            {
                builder.append(parts[i]);
                if (i < parts.Length - 1)
                {
                    builder.append(what);
                }
                if (builder.length() + 5 - builder.lastIndexOf(NewLine) > wrapLen)
                {
                    builder.append(NewLine);
                }
            }
            return builder.toString();
        }

        /// <summary>
        /// Removes every brace and hyphen, so "{12-34}" becomes "1234"; the empty matches the *
        /// allows replace nothing.
        /// </summary>
        public static string stripUUID(string uuid)
        {
            return replaceRegex(uuid, "[\\{\\}\\-]*", "");
        }

        /// <summary>
        /// Java's UUID.fromString needs the hyphen-separated form; a braced value fails to parse
        /// and gives false.
        /// </summary>
        public static bool isGuid(string value)
        {
            try
            {
                java.util.UUID.fromString(value);
                return true;
            }
            catch (java.lang.IllegalArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// A null x1 is smaller than any non-null x2, while two nulls give false; isBigger mirrors
        /// this rule with the roles swapped.
        /// </summary>
        public static bool isSmaller(IComparable x1, IComparable x2)
        {
            return x2 != null && (x1 == null || x1.CompareTo(x2) < 0);
        }

        public static bool isBigger(IComparable x1, IComparable x2)
        {
            return x1 != null && (x2 == null || x1.CompareTo(x2) > 0);
        }

        /// <summary>
        /// Encodes the text as UTF-8, deflates it and Base64-encodes the result. The deflater must
        /// be closed before toByteArray so its final block is flushed into the byte stream. The
        /// Base64 output is ASCII, and decompressString reverses each step.
        /// </summary>
        public static string compressString(string str)
        {
            if (IsNullOrEmpty(str))
            {
                return str;
            }
            string result = "";
            java.io.ByteArrayOutputStream byteStream = new java.io.ByteArrayOutputStream();
            java.util.zip.DeflaterOutputStream deflaterStream = new java.util.zip.DeflaterOutputStream(byteStream);
            try
            {
                deflaterStream.write(Encoding.UTF8.GetBytes(str));
                deflaterStream.close();
                result = Encoding.Default.GetString(org.eclipse.core.@internal.preferences.Base64.encode(byteStream.toByteArray()));
            }
            catch (java.io.IOException e)
            {
                throw new java.lang.AssertionError(e);
            }
            finally
            {
                try
                {
                    deflaterStream.close();
                }
                catch (java.io.IOException)
                {
                }
                try
                {
                    byteStream.close();
                }
                catch (java.io.IOException)
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Reverses compressString by Base64-decoding, inflating in 8192-byte reads until read
        /// reports nothing more, and decoding the result as UTF-8. Empty input, or an IOException
        /// (which is logged), gives "".
        /// </summary>
        public static string decompressString(string compressedString)
        {
            if (notEmpty(compressedString))
            {
                byte[] data = org.eclipse.core.@internal.preferences.Base64.decode(Encoding.Default.GetBytes(compressedString));
                java.util.zip.InflaterInputStream inflaterStream = new java.util.zip.InflaterInputStream(new java.io.ByteArrayInputStream(data));
                java.io.ByteArrayOutputStream byteStream = new java.io.ByteArrayOutputStream();
                try
                {
                    byte[] buffer = new byte[8192];
                    int read;
                    while ((read = inflaterStream.read(buffer)) > 0)
                    {
                        byteStream.write(buffer, 0, read);
                    }
                    return Encoding.UTF8.GetString(byteStream.toByteArray());
                }
                catch (java.io.IOException e)
                {
                    Log.log(java.util.logging.Level.SEVERE, "Exception in compressString:", e);
                }
                finally
                {
                    try
                    {
                        inflaterStream.close();
                    }
                    catch (java.io.IOException)
                    {
                    }
                    try
                    {
                        byteStream.close();
                    }
                    catch (java.io.IOException)
                    {
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// The "\A" delimiter matches only at the start of input, so the one token is the whole
        /// stream, read with the platform default charset; an empty stream gives "". Closing the
        /// scanner also closes the stream.
        /// </summary>
        public static string convertStreamToString(java.io.InputStream @is)
        {
            java.util.Scanner scanner = new java.util.Scanner(@is);
            try
            {
                scanner.useDelimiter("\\A");
                return scanner.hasNext() ? scanner.next() : "";
            }
            finally
            {
                scanner.close();
            }
        }

        /// <summary>
        /// Writes each byte as two lowercase hex digits, so {0x0A, 0xFF} gives "0aff".
        /// </summary>
        public static string convertByteArrayToString(byte[] arr)
        {
            string result = "";
            for (int i = 0; i < arr.Length; i++)
            {
                result = result + arr[i].ToString("x2");
            }
            return result;
        }

        /// <summary>
        /// Replaces each "{key}" literally with its value in map order; a null url or map returns
        /// the url unchanged.
        /// </summary>
        public static string formatUrl(string url, java.util.Map @params)
        {
            if (url == null || @params == null)
            {
                return url;
            }
            java.util.Iterator entries = @params.entrySet().iterator();
            while (entries.hasNext())
            {
                java.util.Map.Entry entry = (java.util.Map.Entry)entries.next();
                url = url.Replace("{" + entry.getKey() + "}", (string)entry.getValue());
            }
            return url;
        }

        public static bool isSpecialMark(char ch)
        {
            switch (ch)
            {
                case RightToLeftMark:
                case LeftToRightMark:
                case LeftToRightEmbedding:
                case RightToLeftEmbedding:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns early unless FINER is enabled, so the stack is captured only when it will be
        /// logged. The message starts with a line break and the context header, followed by one
        /// frame per line.
        /// </summary>
        public static void printStackTraceToLog(java.util.logging.Logger logger, string context)
        {
            if (!logger.isLoggable(java.util.logging.Level.FINER))
            {
                return;
            }
            StringBuilder builder = new StringBuilder(NewLine);
            builder.Append("================= " + nullToEmpty(context));
            foreach (java.lang.StackTraceElement element in java.lang.Thread.currentThread().getStackTrace())
            {
                builder.Append(element.toString());
                builder.Append(NewLine);
            }
            logger.finer(builder.ToString());
        }

        /// <summary>
        /// Maps a reflected field to its name, so copyStringProperties can key its field maps by
        /// name.
        /// </summary>
        private sealed class FieldNameTransformer : com.daltedor.common.collections.Transformer
        {
            public object transform(object val)
            {
                return ((java.lang.reflect.Field)val).getName();
            }
        }

        /// <summary>
        /// Accepts only static fields whose declared type is exactly java.lang.String, found by
        /// comparing Class objects by reference.
        /// </summary>
        private sealed class StaticStringFieldPredicate : com.daltedor.common.collections.Predicate
        {
            public bool evaluate(object obj)
            {
                java.lang.reflect.Field field = (java.lang.reflect.Field)obj;
                return java.lang.reflect.Modifier.isStatic(field.getModifiers()) && (object)field.getType() == (object)ikvm.runtime.Util.getClassFromTypeHandle(typeof(string).TypeHandle);
            }
        }

        /// <summary>
        /// Implements Locator2 so that SAX consumers asking the locator for the document's XML
        /// version and encoding get "1.0" and UTF-8, matching the bytes internalParseHtml supplies.
        /// </summary>
        private class HTMLScanner2 : org.ccil.cowan.tagsoup.HTMLScanner, org.xml.sax.ext.Locator2
        {
            public virtual string getXMLVersion()
            {
                return "1.0";
            }

            public virtual string getEncoding()
            {
                return UTF8;
            }
        }

        public class Version : java.lang.Object, IComparable
        {
            private string version;

            public Version(string version)
            {
                if (version == null)
                {
                    throw new java.lang.IllegalArgumentException("Version can not be null");
                }
                if (!matchesRegex(version, "[0-9*]+(.[0-9*]+)(.[0-9*]+)(.[0-9*]+)"))
                {
                    throw new java.lang.IllegalArgumentException("Invalid version format");
                }
                this.version = version;
            }

            public string get()
            {
                return version;
            }

            /// <summary>
            /// A null argument sorts this version after it. A position where either part does not
            /// parse as an integer, such as '*', is skipped, so that position compares as equal.
            /// </summary>
            public virtual int compareTo(Version that)
            {
                if (that == null)
                {
                    return 1;
                }
                string[] thisParts = splitRegex(get(), "\\.");
                string[] thatParts = splitRegex(that.get(), "\\.");
                int length = Math.Max(thisParts.Length, thatParts.Length);
                for (int i = 0; i < length; i++)
                {
                    try
                    {
                        int thisPart = i < thisParts.Length ? java.lang.Integer.parseInt(thisParts[i]) : 0;
                        int thatPart = i < thatParts.Length ? java.lang.Integer.parseInt(thatParts[i]) : 0;
                        if (thisPart < thatPart)
                        {
                            return -1;
                        }
                        if (thisPart > thatPart)
                        {
                            return 1;
                        }
                    }
                    catch (java.lang.NumberFormatException)
                    {
                    }
                }
                return 0;
            }

            /// <summary>
            /// Equality requires the same runtime type and a compareTo result of 0, so versions
            /// that differ only in leading zeros or a '*' part are equal.
            /// </summary>
            public override bool equals(object that)
            {
                if ((object)this == that)
                {
                    return true;
                }
                if (that == null)
                {
                    return false;
                }
                if (GetType() != that.GetType())
                {
                    return false;
                }
                return compareTo((Version)that) == 0;
            }

            public override int hashCode()
            {
                // Built from the numeric parts, as compareTo reads them; trailing zero parts do
                // not change the result, so "1.0.0.0" and "1" hash alike.
                int hash = 1;
                int result = 1;
                foreach (string part in splitRegex(version, "\\."))
                {
                    int value;
                    try
                    {
                        value = java.lang.Integer.parseInt(part);
                    }
                    catch (java.lang.NumberFormatException)
                    {
                        value = 0;
                    }
                    hash = unchecked(31 * hash + value);
                    // result keeps the hash as it was after the last non-zero part, which is how
                    // trailing zero parts are left out.
                    if (value != 0)
                    {
                        result = hash;
                    }
                }
                return result;
            }

            /// <summary>
            /// Casts the argument to Version, so comparing against any other type throws
            /// InvalidCastException.
            /// </summary>
            int IComparable.CompareTo(object obj)
            {
                return compareTo((Version)obj);
            }
        }
    }
}
