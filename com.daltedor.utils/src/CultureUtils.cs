using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace com.daltedor.utils {
    /// <summary>
    /// This class contains useful methods for working with cultures.
    /// </summary>
    public static class CultureUtils {
        #region Private Fields

        /// <summary>
        /// Null until setRegionalCulture is called; getRegionalCulture returns it unchanged, so
        /// callers must handle null.
        /// </summary>
        private static CultureInfo _regionalCulture;

        // Sharepoint uses different LCIDs for some cultures (e.g. "nb-NO" 1044 instead of 3093).
        // It looks like a mistake but we should handle it properly.
        private static readonly IDictionary<string, string> _legacyCultures = new Dictionary<string, string> {{"nb-NO", "no-NO"}, {"nn-NO", "no-NO-NY"}};

        #endregion


        /// <summary>
        /// Retrieves culture name from LCID. Names can be different from those expected by SharePoint.
        /// </summary>
        public static string getName(int LCID) {
            // An unknown LCID yields the en-US culture here, so this method never returns an empty
            // name for a bad LCID.
            CultureInfo cultureInfo = getCultureInfo(LCID);
            string name = cultureInfo.Name;

            // For example, LCID 1044 gives "nb-NO", and that is mapped to "no-NO" before it is
            // returned.
            if( _legacyCultures.ContainsKey(name) ) {
                name = _legacyCultures[name];
            }

            return name;
        }

        /// <summary>
        /// Set Regional Settings culture.
        /// </summary>
        /// <param name="LCID">Regional Settings culture identifier of web</param>
        public static void setRegionalCulture(int LCID) {
            _regionalCulture = getCultureInfo(LCID);
        }

        /// <summary>
        /// Get culture that should be used to format output to user.
        /// </summary>
        public static CultureInfo getRegionalCulture() {
            return _regionalCulture;
        }

        /// <summary>
        /// Returns culture using specified LCID. Returns "en-US" culture if LCID is not recognized.
        /// </summary>
        public static CultureInfo getCultureInfo(int lcid) {
            CultureInfo cultureInfo = null;
            try {
                cultureInfo = CultureInfo.GetCultureInfo(lcid);
            } catch( Exception e ) {
                // The failure is logged and swallowed, so callers cannot tell a fallback from a
                // real en-US culture.
                log.Logger.Error(e, "No culture found for {0}", lcid);
            }

            // A new, writable CultureInfo is built on each fallback, unlike the cached read-only
            // instances from GetCultureInfo.
            return cultureInfo ?? new CultureInfo("en-US");
        }

        /// <summary>
        /// Get LCID of culture of the current thread.
        /// </summary>
        public static int getCurrentThreadLCID() {
            log.Logger.Debug("UI thread LCID = {0}", Thread.CurrentThread.CurrentUICulture.LCID);
            return Thread.CurrentThread.CurrentUICulture.LCID;
        }

        /// <summary>
        /// Set LCID of thread's culture
        /// </summary>
        /// <param name="lcid">LCID to be set for the thread.</param>
        public static void setCurrentThreadLCID(int lcid) {
            CultureInfo currentUICulture = Thread.CurrentThread.CurrentUICulture;
            // Both the UI culture and the formatting culture must already match before the change
            // is skipped; otherwise both are reset together.
            if( !(currentUICulture != null && currentUICulture.LCID == lcid &&
                Thread.CurrentThread.CurrentCulture != null && Thread.CurrentThread.CurrentCulture.LCID == lcid) ) {
                log.Logger.Debug("Set LCID to the thread: {0}", lcid);
                // Unlike getCultureInfo, an unknown LCID throws here and is not replaced by en-US.
                CultureInfo cultureInfo = CultureInfo.GetCultureInfo(lcid);
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
                Thread.CurrentThread.CurrentCulture = cultureInfo;
            }
        }

        #region Parse

        public static bool InvTryParse(this string val, out int res) {
            return InvTryParse(val, NumberStyles.Integer, out res);
        }

        public static bool InvTryParse(this string val, NumberStyles styles, out int res) {
            // The prefix is stripped so that callers can pass "0x1F" with HexNumber; a null val is
            // left for TryParse to reject, because StartsWithIgnoreCase returns false for null.
            if( (styles & NumberStyles.AllowHexSpecifier) != 0 && val.StartsWithIgnoreCase("0x") ) val = val.Substring(2);
            // The invariant culture keeps parsing independent of the thread's culture, so "1,000"
            // is read the same way everywhere.
            return int.TryParse(val, styles, CultureInfo.InvariantCulture, out res);
        }

        public static bool InvTryParse(this string val, out long res) {
            return InvTryParse(val, NumberStyles.Integer, out res);
        }

        public static bool InvTryParse(this string val, NumberStyles styles, out long res) {
            return long.TryParse(val, styles, CultureInfo.InvariantCulture, out res);
        }

        public static bool InvTryParse(this string val, out ulong res) {
            return InvTryParse(val, NumberStyles.Integer, out res);
        }

        public static bool InvTryParse(this string val, NumberStyles styles, out ulong res) {
            return ulong.TryParse(val, styles, CultureInfo.InvariantCulture, out res);
        }

        public static bool InvTryParse(this string val, out double res) {
            return InvTryParse(val, NumberStyles.Float, out res);
        }

        public static bool InvTryParse(this string val, NumberStyles styles, out double res) {
            return double.TryParse(val, styles, CultureInfo.InvariantCulture, out res);
        }

        public static bool InvTryParse(this string val, out DateTime res) {
            return InvTryParse(val, DateTimeStyles.AllowWhiteSpaces, out res);
        }

        public static bool InvTryParse(this string val, DateTimeStyles styles, out DateTime res) {
            return DateTime.TryParse(val, CultureInfo.InvariantCulture, styles, out res);
        }

        public static int InvParseInt(this string val) {
            return InvParseInt(val, NumberStyles.Integer);
        }

        public static int InvParseInt(this string val, NumberStyles styles) {
            // A null or empty string gives 0, while any other malformed text throws
            // FormatException.
            return val.NotEmpty() ? int.Parse(val, styles, CultureInfo.InvariantCulture) : 0;
        }

        public static long InvParseLong(this string val) {
            return InvParseLong(val, NumberStyles.Integer);
        }

        public static long InvParseLong(this string val, NumberStyles styles) {
            return val.NotEmpty() ? long.Parse(val, styles, CultureInfo.InvariantCulture) : 0;
        }

        public static ulong InvParseULong(this string val) {
            return InvParseULong(val, NumberStyles.Integer);
        }

        public static ulong InvParseULong(this string val, NumberStyles styles) {
            // The value passes through long, so with default unchecked arithmetic a value above
            // long.MaxValue comes back out unchanged.
            return (ulong) (val.NotEmpty() ? (long) ulong.Parse(val, styles, CultureInfo.InvariantCulture) : 0);
        }

        public static double InvParseDouble(this string val) {
            return InvParseDouble(val, NumberStyles.Float);
        }

        public static double InvParseDouble(this string val, NumberStyles styles) {
            return val.NotEmpty() ? double.Parse(val, styles, CultureInfo.InvariantCulture) : 0;
        }

        public static DateTime InvParseDate(this string val) {
            return InvParseDate(val, DateTimeStyles.AllowWhiteSpaces);
        }

        public static DateTime InvParseDate(this string val, DateTimeStyles styles) {
            // Unlike the number parsers, an empty or null string is not mapped to a default and
            // throws here.
            return DateTime.Parse(val, CultureInfo.InvariantCulture, styles);
        }

        // Formatted as "2009-03-16T14:59:50Z"
        public static DateTime ParseJsonDate(this string val) {
            DateTime res;
            // The return value is ignored, so a string that does not match gives
            // DateTime.MinValue.
            DateTime.TryParseExact(val, "yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out res);
            return res;
        }

        #endregion

        #region String Helpers

        // We can't name it notEmpty if we want to use it with .Net String class
        public static bool NotEmpty(this string that) {
            return !isEmpty(that);
        }

        public static bool isEmpty(this string that) {
            return string.IsNullOrEmpty(that);
        }

        // We can't name it contains if we want to use it with .Net String class
        public static bool ContainsIgnoreCase(this string that, string val) {
            return ContainsIgnoreCase(that, val, 0);
        }

        // We can't name it contains if we want to use it with .Net String class
        public static bool ContainsIgnoreCase(this string that, string val, int start) {
            // Two nulls count as a match, but a null and a non-null string do not.
            if( that == null || val == null ) return ReferenceEquals(that, val);
            return that.IndexOf(val, start, StringComparison.OrdinalIgnoreCase) != -1;
        }

        public static bool EqualsIgnoreCase(this string that, string val) {
            if( that == null || val == null ) return ReferenceEquals(that, val);
            return that.Equals(val, StringComparison.OrdinalIgnoreCase);
        }

        // returns true if specified value is empty and that is empty
        public static bool EndsWithIgnoreCase(this string that, string val) {
            // A null on either side yields true only when val is null or empty, so
            // "abc".EndsWithIgnoreCase(null) is true.
            if( that == null || val == null ) return string.IsNullOrEmpty(val);
            return that.EndsWith(val, StringComparison.OrdinalIgnoreCase);
        }

        // returns true if specified value is empty and that is empty
        public static bool StartsWithIgnoreCase(this string that, string val) {
            if( that == null || val == null ) return string.IsNullOrEmpty(val);
            return that.StartsWith(val, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
