/*
 * Static helpers for dates, number and currency formatting, string comparison and encoding, URLs,
 * files and two process-wide settings. The date helpers take and return DateTime boxed as object,
 * so passing anything other than a DateTime fails with InvalidCastException. Date and time
 * patterns come from the user's regional settings under HKCU International. They are read once,
 * into static readonly fields, when the class is first used; formatDateTimeString and
 * parseDateTime then use those cached patterns together with a culture resolved the same way. The
 * number helpers clone the current culture's NumberFormatInfo before changing digits or symbols,
 * so the culture object itself is left unchanged. Several failure paths log through Logger and
 * then either fall back to the input or rethrow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Security.Cryptography;
using com.daltedor.utils.log;
using System.Net.Mail;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace com.daltedor.utils {
	public static class Utils {

		public const char DataSeparator = '\uFFF3';

		/// <summary>
		/// Registry key and value names read by getDateFormatString, getTimeFormatString and
		/// getCurrentCulture. Registry.GetValue returns the supplied default when a value name is
		/// missing, and null when the key itself is missing.
		/// </summary>
		public const string dateTimeRegKey = "HKEY_CURRENT_USER\\Control Panel\\International";
		public const string locale = "LocaleName";
		public const string shortTimePattern = "sShortTime";
		public const string longTimePattern = "sTimeFormat";
		public const string shortDatePattern = "sShortDate";
		public const string longDatePattern = "sLongDate";

		[DllImport("psapi.dll")]
		private static extern int EmptyWorkingSet(IntPtr hwProc);

		/// <summary>
		/// Calls psapi's EmptyWorkingSet on the current process to trim its working set, so this
		/// only works on Windows.
		/// </summary>
		public static void MinimizeFootprint() {
			EmptyWorkingSet(Process.GetCurrentProcess().Handle);
		}


		public static string[] Split(string that, String[] separators, bool removeEmptyEntries)
		{
			return that.Split(separators, removeEmptyEntries ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
		}

		/// <summary>
		/// The result has DateTimeKind.Unspecified, so ToUniversalTime and ToLocalTime in the other
		/// helpers treat it as local time.
		/// </summary>
		public static object getEpochStartDate() {
			return new DateTime(1970, 1, 1);
		}

		public static double getTimespanMilliseconds(object dtNewer, object dtOlder) {
			return ((DateTime)dtNewer - (DateTime)dtOlder).TotalMilliseconds;
		}

		/// <summary>
		/// The UTC branch converts DateTime.Now, giving a value of kind Utc; otherwise the kind is
		/// Local.
		/// </summary>
		public static object getNow(bool utc) {
			DateTime t = DateTime.Now;
			if (utc) {
				t = t.ToUniversalTime();
			}
			return t;
		}

		public static object getDateTime(int year, int month, int day, int hour, int minute, int second) {
			return getDateTime(year, month, day, hour, minute, second, false);
		}

		/// <summary>
		/// Reads only the first six elements as year, month, day, hour, minute, second, so the
		/// seven-element arrays from getDateValues can be passed back, losing the millisecond.
		/// Fewer than six elements throws IndexOutOfRangeException.
		/// </summary>
		public static object getDateTime(int[] parts) {
			return getDateTime(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]);
		}

		public static object getDateTime(int year, int month, int day, int hour, int minute, int second, bool isUTC) {
			return isUTC ? new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc) : new DateTime(year, month, day, hour, minute, second, DateTimeKind.Local);
		}

		/// <summary>
		/// The value is converted to UTC before formatting, so the trailing Z is correct; an
		/// Unspecified value is treated as local by ToUniversalTime.
		/// </summary>
		public static string formatDateTimeInISO8601(object dateTime) {
			DateTime dt = (DateTime)dateTime;
			dt = dt.ToUniversalTime();
			return dt.ToString("yyyy-MM-ddTHH:mm:ssZ", DateTimeFormatInfo.InvariantInfo);
		}

		/// <summary>
		/// Parses a 24-hour invariant "HH:mm" value and re-renders it with the user's short time
		/// pattern, e.g. "14:30" becomes "2:30 PM" under "h:mm tt". Any parse or format failure
		/// returns the input unchanged.
		/// </summary>
		public static string timeToCurrentTimeFormat(string stime) {
			DateTime t;
			try {
				t = DateTime.ParseExact(stime, "HH:mm", CultureInfo.InvariantCulture);
				return t.ToString(getTimeFormatString(true, false));
			} catch (Exception) { }
			return stime;
		}


		/// <summary>
		/// Computes res = res * 31 + v for each value, starting at 1, e.g. (2, 3) gives 1*31+2 =
		/// 33, then 33*31+3 = 1026. No values gives 1; large inputs wrap around in an unchecked
		/// context.
		/// </summary>
		public static int hashCodes(params int[] values) {
			int res = 1;
			foreach (int v in values) {
				res = (res << 5) - res;
				res += v;
			}
			return res;
		}

		public static long getTicks(object dateTime) {
			return ((DateTime)dateTime).Ticks;
		}

		/// <summary>
		/// Removes only the current culture's percent symbol; the number itself is left for
		/// parseDouble.
		/// </summary>
		public static string removePercentSymbol(string val) {
			NumberFormatInfo nf = CultureInfo.CurrentCulture.NumberFormat;
			return val.Replace(nf.PercentSymbol, string.Empty);
		}

		public static double parseDouble(string val) {
			return Double.Parse(val, NumberStyles.Any, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Parses with the current culture's separators but with the currency symbol taken from
		/// CultureUtils.getCultureInfo(currencyLocale), as built by createWithNewCurrency.
		/// </summary>
		public static double parseCurrency(string val, int currencyLocale) {
			return Double.Parse(val, NumberStyles.Any, createWithNewCurrency(currencyLocale));
		}

		public static int compareStrings(string s1, string s2, bool ignoreCase) {
			StringComparison mode = ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;
			return String.Compare(s1, s2, mode);
		}

		public static int compareStrings(string s1, int ind1, string s2, int ind2, int len, bool ignoreCase) {
			StringComparison mode = ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;
			return String.Compare(s1, ind1, s2, ind2, len, mode);
		}

		/// <summary>
		/// Compares by ordinal code units while ignoring case, so the current culture has no effect
		/// here, unlike the overloads above.
		/// </summary>
		public static int compareStringsIgnoreCaseInvariant(string s1, string s2) {
			return String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase);
		}

		public static int compareStringsInvariant(string s1, int ind1, string s2, int ind2, int len, bool ignoreCase) {
			StringComparison mode = ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture;
			return String.Compare(s1, ind1, s2, ind2, len, mode);
		}



		/// <summary>
		/// Both values are converted to UTC first, so a Local and a Utc value for the same instant
		/// compare equal (0).
		/// </summary>
		public static int compareDates(Object d1, Object d2) {
			DateTime t1 = ((DateTime)d1).ToUniversalTime();
			DateTime t2 = ((DateTime)d2).ToUniversalTime();
			return t1.CompareTo(t2);
		}

		public static bool IsNullOrWhiteSpace(string str)
		{
			return String.IsNullOrEmpty(str) || String.IsNullOrEmpty(str.Trim()); 
		}

		/// <summary>
		/// With decimalDigits == -1 the digit count is found by first formatting with "N" at the
		/// culture's default precision and trimming trailing zeros. For example, in en-US 1.5 gives
		/// "1.50", then "1.5", so 1 digit; 3 gives "3." and 0 digits. Precision therefore never
		/// exceeds the culture default, so 1.234 keeps 2 digits. For percent the value is scaled by
		/// 100 first, matching what "P" prints.
		/// </summary>
		public static string format(double val, int decimalDigits, bool isPercent) {
			NumberFormatInfo nf = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			if (decimalDigits == -1) {
				decimalDigits = 0;
				string part = (isPercent ? val * 100 : val).ToString("N", nf).TrimEnd(new char[] { '0' });
				int pos = part.LastIndexOf(nf.NumberDecimalSeparator);
				if (pos >= 0) {
					decimalDigits = part.Length - (pos + nf.NumberDecimalSeparator.Length);
				}
			}
			// Both digit settings are set so that the "N" and "P" branches use the same count.
			nf.NumberDecimalDigits = nf.PercentDecimalDigits = decimalDigits;
			string pattern = isPercent ? "P" : "N";
			return val.ToString(pattern, nf);
		}

		public static NumberFormatInfo createWithNewCurrency(int currencyLocale) {
			NumberFormatInfo nf = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			nf.CurrencySymbol = CultureUtils.getCultureInfo(currencyLocale).NumberFormat.CurrencySymbol;
			return nf;
		}

		public static bool isValidEmailAddress(string emailaddress) {
			try {
				MailAddress m = new MailAddress(emailaddress);
				return true;
			} catch (System.FormatException) {
				return false;
			}
		}
		/// <summary>
		/// A decimalDigits of -1 keeps the current culture's CurrencyDecimalDigits.
		/// </summary>
		public static string formatCurrency(double val, int currencyLocale, int decimalDigits) {
			NumberFormatInfo nf = createWithNewCurrency(currencyLocale);
			
			if(decimalDigits != -1)
				nf.CurrencyDecimalDigits = decimalDigits;

			return val.ToString("C", nf);

		}

		public static string getAMDesignator() {
			return (DateTimeFormatInfo.CurrentInfo ?? DateTimeFormatInfo.InvariantInfo).AMDesignator;
		}

		public static string getPMDesignator() {
			return (DateTimeFormatInfo.CurrentInfo ?? DateTimeFormatInfo.InvariantInfo).PMDesignator;
		}

		
		public static string getDateFormatString(bool shortPattern, bool invariant) {
			if (invariant) return shortPattern ? DateTimeFormatInfo.InvariantInfo.ShortDatePattern : DateTimeFormatInfo.InvariantInfo.LongDatePattern;
			// The default passed to GetValue covers a missing value name, and the null check below
			// covers a missing key. Either way the current culture's pattern is used.
			object pattern = shortPattern ? Registry.GetValue(dateTimeRegKey, shortDatePattern, DateTimeFormatInfo.CurrentInfo.ShortDatePattern) : Registry.GetValue(dateTimeRegKey, longDatePattern, DateTimeFormatInfo.CurrentInfo.LongDatePattern) ;
			if (pattern == null) {
				pattern = shortPattern ? DateTimeFormatInfo.CurrentInfo.ShortDatePattern : DateTimeFormatInfo.CurrentInfo.LongDatePattern;
			}
			return pattern.ToString();
		}

		public static string getTimeFormatString(bool shortPattern, bool invariant) {
			if (invariant) return shortPattern ? DateTimeFormatInfo.InvariantInfo.ShortTimePattern : DateTimeFormatInfo.InvariantInfo.LongTimePattern;
			object pattern = shortPattern ? Registry.GetValue(dateTimeRegKey, shortTimePattern, DateTimeFormatInfo.CurrentInfo.ShortTimePattern) : Registry.GetValue(dateTimeRegKey, longTimePattern, DateTimeFormatInfo.CurrentInfo.LongTimePattern);
			if (pattern == null) {
				pattern = shortPattern ? DateTimeFormatInfo.CurrentInfo.ShortTimePattern : DateTimeFormatInfo.CurrentInfo.LongTimePattern;
			}
			return pattern.ToString();
		}

		/// <summary>
		/// Builds the culture from the registry LocaleName. When that value is missing, the default
		/// CultureInfo.CurrentCulture turns into its own name through ToString. Any failure, such
		/// as an unknown name, is logged and the current culture returned. This runs once during
		/// type initialization through the currentCulture field.
		/// </summary>
		public static CultureInfo getCurrentCulture() {
			string name;
			try {
				name = Registry.GetValue(dateTimeRegKey, locale, CultureInfo.CurrentCulture).ToString();
				CultureInfo culture = new CultureInfo(name);
				if (Logger.IsEnabled(LogEnum.Debug)) Logger.Debug("Utils.getCulture found culture: {0}", (culture == null) ? null : culture.DisplayName);
				return culture;
			} catch (Exception e) {
				Logger.Error(e, "Utils.getCulture failed");
			}
			return CultureInfo.CurrentCulture;
		}


		


		public static string getTimeSeparator(bool invariant) {
			return invariant ? DateTimeFormatInfo.InvariantInfo.TimeSeparator : DateTimeFormatInfo.CurrentInfo.TimeSeparator;
		}

		#region Calendar

		


		public static string formatDateTimeString(Object dateTime, bool isDateOnly) {
			return formatDateTimeString(dateTime, isDateOnly, true);
		}

		public static int getCurrentYear() {
			return DateTime.Now.Year;
		}

		/// <summary>
		/// Subtracts the two local DateTimes built from the arrays; TimeSpan.Days keeps only whole
		/// days, truncated toward zero.
		/// </summary>
		public static int getElapsedDays(int[] from, int[] to) {
			return ((DateTime)getDateTime(to) - (DateTime)getDateTime(from)).Days;
		}

		/// <summary>
		/// The value is converted to local time by default before formatting. The patterns and
		/// culture used are the ones cached at type initialization, so later changes to the
		/// regional settings are not picked up.
		/// </summary>
		public static string formatDateTimeString(Object dateTime, bool isDateOnly, bool toLocal) {
			DateTime dt = toLocal ? ((DateTime)dateTime).ToLocalTime() : (DateTime)dateTime;
			string val = dt.ToString(isDateOnly ? ShortDatePatternCurrent : ShortDateTimePatternCurrent, currentCulture);

			return val;
		}

		/// <summary>
		/// Static field initializers run in textual order, so each combined pattern below must stay
		/// after the fields it concatenates, or it would read null. All of them are snapshots taken
		/// on first use of the class.
		/// </summary>
		private static readonly string ShortDatePatternCurrent = getDateFormatString(true, false);
		private static readonly string ShortDatePatternInvariant = getDateFormatString(true, true);
		private static readonly string ShortTimePatternCurrent = getTimeFormatString(true, false);
		private static readonly string ShortTimePatternInvariant = getTimeFormatString(true, true);
		private static readonly string LongDatePatternCurrent = getDateFormatString(false, false);
		private static readonly string LongDatePatternInvariant = getDateFormatString(false, true);
		private static readonly string LongTimePatternCurrent = getTimeFormatString(false, false);
		private static readonly string LongTimePatternInvariant = getTimeFormatString(false, true);
		private static readonly string ShortDateTimePatternCurrent = string.Format("{0} {1}", ShortDatePatternCurrent, ShortTimePatternCurrent);
		private static readonly string ShortDateTimePatternInvariant = string.Format("{0} {1}", ShortDatePatternInvariant, ShortTimePatternInvariant);
		private static readonly string ShortDateLongTimePatternCurrent = string.Format("{0} {1}", ShortDatePatternCurrent, LongTimePatternCurrent);
		private static readonly string ShortDateLongTimePatternInvariant = string.Format("{0} {1}", ShortDatePatternInvariant, LongTimePatternInvariant);
		private static readonly string FullDateShortTimePatternCurrent = string.Format("{0} {1}", LongDatePatternCurrent, ShortTimePatternCurrent);
		private static readonly string FullDateShortTimePatternInvariant = string.Format("{0} {1}", LongDatePatternInvariant, ShortTimePatternInvariant);
		private static readonly string FullDateTimePatternCurrent = string.Format("{0} {1}", LongDatePatternCurrent, LongTimePatternCurrent);
		private static readonly string FullDateTimePatternInvariant = string.Format("{0} {1}", LongDatePatternInvariant, LongTimePatternInvariant);
		private static readonly CultureInfo currentCulture = getCurrentCulture();

		/// <summary>
		/// Tries the cached current-culture patterns first, then the standard "g", "G" and "u"
		/// formats, then a lenient TryParse with the same culture. Only if all of these fail are
		/// the invariant patterns and the "ddd, d MMM yyyy HH:mm:ss zzz" form tried. The style
		/// decides how strings without an offset are interpreted.
		/// </summary>
		public static DateTime parseDateTime(string val, DateTimeStyles style) {
			DateTime parsedDate;
			if (DateTime.TryParseExact(val, ShortDatePatternCurrent, currentCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, LongDatePatternCurrent, currentCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, ShortDateTimePatternCurrent, currentCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, ShortDateLongTimePatternCurrent, currentCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, FullDateShortTimePatternCurrent, currentCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, FullDateTimePatternCurrent, currentCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, "g", currentCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, "G", currentCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, "u", currentCulture, style, out parsedDate) ||
					DateTime.TryParse(val, currentCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, ShortDatePatternInvariant, CultureInfo.InvariantCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, LongDatePatternInvariant, CultureInfo.InvariantCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, ShortDateTimePatternInvariant, CultureInfo.InvariantCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, ShortDateLongTimePatternInvariant, CultureInfo.InvariantCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, FullDateShortTimePatternInvariant, CultureInfo.InvariantCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, FullDateTimePatternInvariant, CultureInfo.InvariantCulture, style, out parsedDate) ||
					DateTime.TryParseExact(val, "ddd, d MMM yyyy HH:mm:ss zzz", CultureInfo.InvariantCulture, style, out parsedDate)) {
				return parsedDate;
			}
			// Last attempt with the "d" standard pattern; its exception is logged with the input,
			// style and culture and then rethrown to the caller.
			try {
				return DateTime.ParseExact(val, "d", currentCulture, style);
			} catch (Exception e) {
				Logger.Error(e, String.Concat("Utils.parseDateTime failed for string <", val, ">. Style = ", style, ". Current culture = ", currentCulture.DisplayName));
				throw;
			}
		}

		public static string formatDateTime(Object dateTime, string format) {
			return ((DateTime)dateTime).ToString(format);
		}

		public static Object parseDateTime(string val) {
			return parseDateTime(val, false);
		}


		/// <summary>
		/// AssumeUniversal or AssumeLocal only affects strings without an offset; the result is
		/// then converted so its kind matches the utc flag.
		/// </summary>
		public static Object parseDateTime(string val, bool utc) {
			DateTime parsedDate = parseDateTime(val, utc ? DateTimeStyles.AssumeUniversal : DateTimeStyles.AssumeLocal);
			return utc ? parsedDate.ToUniversalTime() : parsedDate.ToLocalTime();
		}

		/// <summary>
		/// "R" is the RFC 1123 pattern, which always prints in GMT, so the value is converted to
		/// UTC first.
		/// </summary>
		public static string dateTimeToGMT(Object val) {
			DateTime utcVal = (DateTime)val;
			utcVal = utcVal.ToUniversalTime();
			return utcVal.ToString("R");
		}

		/// <summary>
		/// Returns seven local-time components: year, month, day, hour, minute, second,
		/// millisecond.
		/// </summary>
		public static int[] getDateValues(Object val) {
			DateTime dt = (DateTime)val;
			dt = dt.ToLocalTime();
			return new int[] { dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond };
		}

		/// <summary>
		/// Offsets from -10h inclusive to +14h exclusive are the range within which 10:00 UTC of a
		/// day still falls on that same calendar day in local time.
		/// </summary>
		private static readonly TimeSpan DateOnlyMinTimeZone = new TimeSpan(10, 0, 0).Negate();
		private static readonly TimeSpan DateOnlyMazTimeZone = new TimeSpan(14, 0, 0);
		public static Object getDateOnly(Object dateTime, bool useUTCMidday) {
			DateTime dt = (DateTime)dateTime;
			DateTime dateTime2 = dt.Date;
			TimeSpan tsOff = TimeZone.CurrentTimeZone.GetUtcOffset(dt);
			// Subtracting the negative -10h offset adds 10 hours, giving 10:00 UTC on dt's date.
			// At offset -10h that is 00:00 local, and at +13:59 it is 23:59 local, so converting
			// back keeps the date. Outside the range, or without useUTCMidday, the plain midnight
			// from dt.Date is used.
			if (useUTCMidday && tsOff >= DateOnlyMinTimeZone && tsOff < DateOnlyMazTimeZone) {
				dateTime2 = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0, DateTimeKind.Utc) - DateOnlyMinTimeZone;
			}

			// A UTC input gets the UTC value back. Otherwise ToLocalTime leaves a Local midnight
			// unchanged and turns the 10:00 UTC value into local wall-clock time on the same day.
			return dt.Kind == DateTimeKind.Utc ? dateTime2 : dateTime2.ToLocalTime();
		}

		public static int[] getUtcDateValues(Object val) {
			DateTime dt = (DateTime)val;
			dt = dt.ToUniversalTime();
			return new int[] { dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond };
		}
		#endregion

		public static void throwApplicationException(string message) {
			throw new ApplicationException(message);
		}

		public static string createNewGuid() {
			return Guid.NewGuid().ToString();
		}

		public static bool isGuid(string val) {
			try {
				Guid id = new Guid(val);
				return true;
			} catch (FormatException) {
				return false;
			}
		}

		public static void rethrow(Exception e) {
			Logger.Error(e, "Rethrowing exception");
			throw e;
		}

		/// <summary>
		/// A null or empty input gives an empty array, and null elements become empty strings.
		/// </summary>
		internal static string[] Convert2Printable(object[] msgs) {
			if (msgs == null || msgs.Length == 0)
				return new string[0];
			string[] res = new string[msgs.Length];
			for (int i = 0; i < msgs.Length; i++) {
				res[i] = msgs[i] == null ? string.Empty : msgs[i].ToString();
			}
			return res;
		}

		/// <summary>
		/// Null parameters are shown as "&lt;null&gt;". A null msg gives an empty string. Any
		/// exception from the formatting, including a null msgparams, is swallowed and the raw msg
		/// returned.
		/// </summary>
		public static string logFormat(this String msg, object[] msgparams) {
			try {
				if (msg == null || msgparams.Length == 0) return msg ?? string.Empty;

				object[] prams = new object[msgparams.Length];
				for (int i = 0; i < prams.Length; i++)
					prams[i] = msgparams[i] ?? "<null>";

				return MiscExts.format(msg, prams);
			} catch{}
			return msg;
		}

		public static string FormatMessage(string msg)
		{
			return FormatMessage(msg, Encoding.UTF8);
		}

		public static string FormatMessage(string msg, Encoding encoding)
		{
			// The pattern matches a whole run of consecutive decimal references such as
			// "&#195;&#169;". Each run is decoded as one byte sequence, so with UTF-8 those two
			// bytes become a single "é".
			Regex wordRegex = new Regex("(&#(\\d+);)+");
			return wordRegex.Replace(msg, new WordConverter(encoding).ConvertWord);
		}

		private class WordConverter {
			private readonly Encoding _encoding;

			public WordConverter(Encoding encoding) {
				_encoding = encoding;
			}

			/// <summary>
			/// Group 2 holds one capture per reference in the run, in order. A number above 255
			/// makes Convert.ToByte throw OverflowException, which propagates out of Regex.Replace.
			/// </summary>
			public string ConvertWord(Match m) {
				CaptureCollection captures = m.Groups[2].Captures;
				byte[] bytes = new byte[captures.Count];
				for (int i = 0; i < captures.Count; i++) {
					bytes[i] = Convert.ToByte(captures[i].Value);
				}
				return _encoding.GetString(bytes);
			}
		}

		#region Debug


		/// <summary>
		/// Unboxing needs an exact boxed double; a boxed int or float throws InvalidCastException.
		/// </summary>
		public static double getdouble(object boxeddouble) {
			return (double)boxeddouble;
		}

		#endregion

		#region New

		/// <summary>
		/// Allows only ASCII letters and digits; an empty string has no disallowed character and
		/// returns true.
		/// </summary>
		public static bool IsAlphaNumeric(string strToCheck) {
			Regex objAlphaNumericPattern = new Regex("[^a-zA-Z0-9]");
			return !objAlphaNumericPattern.IsMatch(strToCheck);
		}
		#endregion


	
		#region String

		public static bool IsFalse( this string val ) { return ! IsTrue( val ); }

		/// <summary>
		/// True only for "1" or for bool.TrueString matched through CultureUtils.EqualsIgnoreCase.
		/// Null, "0", "yes" and anything else are false, and IsFalse is the exact negation.
		/// </summary>
		public static bool IsTrue( this string val ) {
			return "1" == val || CultureUtils.EqualsIgnoreCase( bool.TrueString, val ); 
		}

		public static bool IsTrue(this string val, bool defVal) {
			return CultureUtils.NotEmpty(val) ? IsTrue(val) : defVal;
		}

		/// <summary>
		/// A slash is appended to both sides so that "/a/bc" is not treated as lying under "/a/b":
		/// "/a/bc/" does not start with "/a/b/". A path equal to the prefix returns true.
		/// </summary>
		public static bool StartWithEnsureTrailingSlash( string path, string prefix ) {
			if ( path == null || prefix == null )
				return false;

			if ( !path.EndsWith( "/" ) )
				path += '/';
			if ( !prefix.EndsWith( "/" ) )
				prefix += '/';

			return path.StartsWith( prefix );
		}

		public static string GetExtension(string name)
		{
			string ext = string.Empty;
			if (CultureUtils.NotEmpty(name))
			{
				try
				{
					// The result includes the leading dot, e.g. ".txt", and is empty when there is
					// no extension.
					ext = Path.GetExtension(name);
				}
				catch (Exception e)
				{
					// The fallback takes the text from the last dot, which must come after the
					// first character. The result is dropped if it contains a slash or backslash
					// after its first character, e.g. "a.b/c" gives ".b/c", which is discarded.
					Logger.Warn(e, "Path.GetExtension failed for \"{0}\". Using alternatve method.", name);
					int p = name.LastIndexOf('.');
					if (p > 0)
					{
						ext = name.Substring(p);
						if (ext.IndexOf('/') > 0 || ext.IndexOf('\\') > 0)
							ext = string.Empty;
					}
				}
			}

			return ext;
		}

		public static string removeTrailingSlash( string that ) {
			return CultureUtils.NotEmpty( that ) && that[that.Length - 1] == '/' ? that.TrimEnd( '/' ) : that;
		}


		/// <summary>
		/// Returns the part after the last dot with the dot still attached, e.g. "ns.Prop" gives
		/// ".Prop"; names without a dot are returned as they are.
		/// </summary>
		public static string stripPrefixes( String propName ) {
			return propName != null && propName.IndexOf( '.' ) != -1 ? Utils.GetExtension( propName ) : propName;
		}

		private const string DisplayPrefixSP = "display_urn\\:schemas-microsoft-com\\:office\\:office#";
		public const string DisplayPrefix = ":Display:";

		/// <summary>
		/// A name starting with the SharePoint display prefix only has that prefix replaced and
		/// skips all further encoding.
		/// </summary>
		public static string EncodeMetadataItem(string nonEncodedName) {
			if (nonEncodedName.StartsWith(DisplayPrefixSP))
				return nonEncodedName.Replace(DisplayPrefixSP, DisplayPrefix);

			// Collapses doubled backslashes into single ones before encoding.
			if (nonEncodedName.IndexOf('\\') != -1) nonEncodedName = nonEncodedName.Replace("\\\\", "\\");
			
			// Propagate the valid chars and look for invalid chars.
			String encodedName = Regex.Replace(nonEncodedName, "[^0-9a-zA-Z_]",
			  delegate(System.Text.RegularExpressions.Match m) { return EncodeCharacters(m.Value); });

			// If the property starts with 0-n sequential lower/upper case letters followed by one
			// or more digits, then its the artifital name  generated by the element factory(which
			// appends MetaInfoPropertyNumber to each property name. It is incovinient for viewing,
			// replacing the first lowerCase/upperCase letter with his char code as well.
			Match propertyNamePrefix = Regex.Match(encodedName, @"\A[a-zA-Z]{0,3}[\d]+\Z|\A[\d]+.*");
			// Matches names of up to three letters followed only by digits, such as "ab12", or
			// names starting with a digit. Their first character is also encoded, so "ab12"
			// becomes "_x0061_b12".
			if (propertyNamePrefix.Success)
				return EncodeCharacters(encodedName.Substring(0, 1)) + encodedName.Substring(1);

			return encodedName;
		}

		/// <summary>
		/// Wraps the lowercase four-digit hex UTF-16 code of each char in "_x" and "_", e.g. a
		/// space becomes "_x0020_".
		/// </summary>
		private static String EncodeCharacters(String characters) {
			StringBuilder encodedBuilder = new StringBuilder("_x");
			char[] charArr = characters.ToCharArray();
			foreach (char ch in charArr) {
				encodedBuilder.AppendFormat("{0:x4}", (int)ch);
			}
			return encodedBuilder.Append("_").ToString();
		}

		public static string removePattern(string val, string pattern)
		{
			// The IsMatch check returns the original string when nothing matches; matching in both
			// calls ignores case.
			if (Regex.IsMatch(val, pattern, RegexOptions.IgnoreCase))
				return Regex.Replace(val, pattern, string.Empty, RegexOptions.IgnoreCase);
			
			return val;
		}

		#region JSON

		public static string JSONEncodeWithUnicode(string text) {
			
			// http://en.wikipedia.org/wiki/Ascii_table

			// Since in the javascript world all strings are in unicode,
			// we need to convert all strings before passing them back inside 
			// a json packet. Look like similiar postings already all over the web.

			char[] chars = text.ToCharArray();

			// The worst case are 6 resulting chars per character;
			// the builder starts with the length of the source text.
			StringBuilder result = new StringBuilder(text.Length);

			// check for quote-start and end-quote characters
			// as a band-aid for json-strings that were already built be copying 
			// the provided string.
			int start = 0;    // where to start in the char array
			int ends = chars.Length;             // where to end the loop
			Regex quoteStartEndLimiter = new Regex("^[\"].*[\"]$", RegexOptions.Compiled);
			// When the text starts and ends with a double quote, those two quotes are copied
			// unescaped and only the inside is encoded. Because '.' does not match a newline, a
			// quoted text containing a newline is encoded whole.
			bool bandAidIsNecessary = quoteStartEndLimiter.IsMatch(text);

			if (bandAidIsNecessary) {
				start++;
				ends--;
				result.Append(chars[0]);
			}
			//
			// process the rest of the string
			//


			for (int i = start; i < ends; ++i) {
				// Get the character
				char chr = chars[i];
				int code = chr;

				if (JSONEncodeWithUnicode_NoEncode(chr)) {
					result.Append(chr);
				}
				else
					#region Character-Replacement Logic
					result.AppendFormat("\\u{0:x4}", code);
				#endregion
			}

			if (bandAidIsNecessary) {
				result.Append(chars[ends]);
			}


			return result.ToString();
		}

		static bool JSONEncodeWithUnicode_NoEncode(int i) {
			return ('0' <= i && i <= '9') ||
				('A' <= i && i <= 'Z') ||
				('a' <= i && i <= 'z');
		}
		#endregion

		#endregion

		#region Encoding and Enclosing
		public static string HtmlEncode(string s) {
			return HttpUtility.HtmlEncode(s);
		}

		/// <summary>
		/// Base64url without padding: "+" becomes "-", "/" becomes "_" and "=" is dropped. For
		/// example, bytes FB FF give "+/8=" and then "-_8".
		/// </summary>
		public static string ConvertToBase64Url(byte[] data)
		{
			string base64 = Convert.ToBase64String(data);
			String urlBase64 = base64.TrimEnd('=');
			urlBase64 = urlBase64.Replace('/', '_');
			urlBase64 = urlBase64.Replace('+', '-');
			return urlBase64;
		}

		public static byte[] ConvertFromBase64Url(string urlBase64)
		{
			urlBase64 = urlBase64.Replace('-', '+');
			urlBase64 = urlBase64.Replace('_', '/');
			// Restores padding so that the length is a multiple of 4, e.g. "-_8" (length 3) gets
			// one "=". A length with remainder 1 can never be valid base64, so FromBase64String
			// throws FormatException.
			int mod = urlBase64.Length % 4;
			if (mod > 0 && mod < 4)
			{
				urlBase64 += new string('=', 4 - mod);
			}
			byte[] data = Convert.FromBase64String(urlBase64);
			return data;
		}


		public static String DecodedEmail(string emailEncoded)
		{
			byte[] encodedBytes = Utils.ConvertFromBase64Url(emailEncoded);
			string email = System.Text.Encoding.UTF8.GetString(encodedBytes);
			return email;
		}


		public static string URLEncode(string s) {
			return HttpUtility.UrlEncode(s);
		}

		public static string HtmlDecode(string s) {
			return HttpUtility.HtmlDecode(s);
		}



		/// <summary>
		/// Empty entries are removed before trimming, so a whitespace-only piece survives as "":
		/// "a, ,b" split on "," gives "a", "" and "b".
		/// </summary>
		public static string[] SplitAndTrim(this string that, params string[] separators) {
			return Coll.ConvertAll<string, string>(that.Split(separators, StringSplitOptions.RemoveEmptyEntries), s => s.Trim());
		}
		#endregion

		#region Parents
		public static string[] generateParentsForURL(string url) {
			// The check throws ArgumentException when the URL has no ':' or the character after
			// the first ':' is not '/'.
			int index = url.IndexOf(':') + 2;
			if (index < 2 || (url[index - 2] != '/' && url[index - 1] != '/'))
				throw new ArgumentException(string.Format("Invalid url: '{0}'", url));

			List<string> ret = new List<string>();
			while (url.Length >= index) {
				if (url.EndsWith("/")) {
					url = url.Substring(0, url.Length - 1);
				}
				else {
					ret.Add(url);
					int slashIndex = url.LastIndexOf('/');
					if (slashIndex <= index) {
						break;
					}
					url = url.Substring(0, slashIndex);
				}

			}
			return ret.ToArray();

		}

		

		#endregion

		/// <summary>
		/// With no trimChars, String.Trim removes whitespace; null and empty strings are returned
		/// unchanged.
		/// </summary>
		public static string Trim(string text, params char[] trimChars) {
			if (string.IsNullOrEmpty(text))
				return text;

			return text.Trim(trimChars);
		}

		#region Convertion

		/// <summary>
		/// Parses hexadecimal, e.g. "ff" gives 255; values above 255 throw OverflowException.
		/// </summary>
		public static byte toByte(string str) {
			return Convert.ToByte(str, 16);
		}

		public static string toBase64(this byte[] data) {
			return Convert.ToBase64String(data);
		}

		public static byte[] fromBase64(this string bits) {
			return Convert.FromBase64String(bits);
		}
		#endregion

		/// <summary>
		/// Uses the UI culture, not the registry-based culture cached above.
		/// </summary>
		public static bool IsRightToLeft()
		{
			return CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
		}

		public static string getBreadCrumbSplitter()
		{
			// In right-to-left UI cultures a right-to-left mark precedes " > ". Splitting in
			// getShortBreadCrumbs uses this same value, so the input must have been built under
			// the same UI culture.
			return IsRightToLeft() ? "\x200F" + " > " : " > ";
		}

		/// <summary>
		/// Walks from the last crumb backward, cutting each crumb to at most limit/2 characters and
		/// prepending it while the total stays under limit. The splitter of the crumb being added
		/// is not counted. For example, with limit 20, "Home &gt; Library &gt; QuarterlyReports"
		/// keeps only "Quarter...", because adding "Library" would reach 20.
		/// </summary>
		public static string getShortBreadCrumbs(string breadcrumbs, int limit)
		{
			int maxlenPath = limit / 2;
			//trim empty string
			if (string.IsNullOrEmpty(breadcrumbs))
				return string.Empty;

			//no need to shorten
			if (breadcrumbs.Length <= limit)
				return breadcrumbs;

			string splitter = getBreadCrumbSplitter();

			//split
			string[] path = breadcrumbs.Split(new string[] { splitter }, StringSplitOptions.None);

			StringBuilder sb = new StringBuilder();
			for (int i = path.Length - 1; i >= 0; i--)
			{
				string crumb = getShortCrumb(path[i], maxlenPath);
				//if no need to trim, just building the string
				if (sb.Length + crumb.Length < limit)
				{
					sb.Insert(0, crumb);
					sb.Insert(0, splitter);
				}
				else
				{
					break;
				}
			}
			
			//removing the splitter from the beginning
			sb.Remove(0, splitter.Length);
			return sb.ToString();
		}

		public const string Ellipsis = "...";
		/// <summary>
		/// The cut length is at least 3, the length of the ellipsis, so a tiny limit still yields
		/// "..." for a long crumb. Null gives an empty string.
		/// </summary>
		private static String getShortCrumb(String s, int maxlen) {
			// make sure there's not less than 3 chars to trim.
			maxlen = Math.Max(maxlen, Ellipsis.Length);
			if (s == null || s.Length <= maxlen)
				return s ?? string.Empty;

			return s.Substring(0, maxlen - Ellipsis.Length) + Ellipsis;
		}

		
		/// <summary>
		/// The directory of the assembly that contains this class, not necessarily the host
		/// executable's directory.
		/// </summary>
		public static string binFolder() {
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}
#region UserAgent and version
/// <summary>
/// Process-wide values, null until set; every caller shares the same two fields.
/// </summary>
private static string s_userAgent;
		public static string getUserAgent() {
			return s_userAgent;
		}

		public static void setUserAgent(string userAgent) {
			s_userAgent = userAgent;
		}

		private static string s_productVersion;
		public static string getProductVersion() {
			return s_productVersion;
		}

		public static void setProductVersion(string version) {
			s_productVersion = version;
		}

		
#endregion

		/// <summary>
		/// Escapes the pattern, then turns "*" into ".*" and "?" into "." and anchors both ends,
		/// e.g. "*.example.com" becomes "^.*\.example\.com$". Matching is case-sensitive unless the
		/// caller adds options.
		/// </summary>
		public static string WildcardToRegex(string pattern)
		{
			return "^" + Regex.Escape(pattern).
							 Replace(@"\*", ".*").
							 Replace(@"\?", ".") + "$";
		}

		/// <summary>
		/// Splits at the first '@' only, so "a@b@c" gives "b@c"; an input with no '@' is returned
		/// whole.
		/// </summary>
		public static string GetDomainFromEmail(string email)
		{
			if (String.IsNullOrEmpty(email)) 
				return String.Empty;

			string[] items = email.Split(new[] { '@' }, 2);
			if (items.Length == 2)
				return items[1];

			return email;
		}

		/// <summary>
		/// Patterns are separated by ',' or ';' and may be written "*.doc", ".doc" or "doc",
		/// compared without case against the file's extension with its dot removed. "*.*" matches
		/// everything only as the first entry. An entry of "*" reduces to "", which matches files
		/// with no extension.
		/// </summary>
		public static bool matchFileExt(string strPatterns, string fileName)
		{
			if (String.IsNullOrEmpty(strPatterns))
				return false;

			//prepare a single extension from file name
			string strFileExt = GetExtension(fileName);
			string fileExt = CultureUtils.NotEmpty(strFileExt) ? strFileExt.TrimStart('.') : String.Empty;

			//prepare the list of masks
			string[] arrExt = strPatterns.Split(new[] { ',', ';' });

			if (arrExt[0].Trim() == "*.*")
				return true;

			foreach (string ext in arrExt)
			{
				string szExt = ext.Trim();
				if (CultureUtils.EqualsIgnoreCase(szExt.TrimStart('.', '*'), fileExt))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Every domain to check must match at least one wildcard pattern, so an empty
		/// domainsToCheck returns true, while any domain against an empty validDomains returns
		/// false.
		/// </summary>
		public static bool ValidateDomains(string[] domainsToCheck, string[] validDomains)
		{
			if( domainsToCheck == null )
				throw new ArgumentNullException( "domainsToCheck" );
			if( validDomains == null )
				throw new ArgumentNullException( "validDomains" );

			Regex[] patterns = new Regex[validDomains.Length];
			for( int i = 0; i < validDomains.Length; i++ )
			{
				patterns[i] = new Regex( WildcardToRegex( validDomains[i] ) );
			}

			for( int i = 0; i < domainsToCheck.Length; i++ )
			{
				string domain = domainsToCheck[i];
				bool valid = false;
				for( int j = 0; j < patterns.Length; j++ )
				{
					if( patterns[j].IsMatch( domain ) )
					{
						valid = true;
						break;
					}
				}

				if( !valid )
					return false;
			}

			return true;
		}


		/// <summary>
		/// Returns all item in a collection with no duplication according to a key which is obtained using a given predicate.
		/// Collection-item pairs with first encounter for key value are taken.
		/// </summary>
		/// <typeparam name="T">Type of item to be processed.</typeparam> 
		/// <typeparam name="T1">Type of key.</typeparam> 
		/// <param name="items">List of items to filtrate.</param>
		/// <param name="getKey">Predicate to get the key.</param>
		/// <returns>A list of collection-item pairs in which key is unique.</returns>
		public static T[] unique<T, T1>(T[] items, Functor<T, T1> getKey, T1 forCompilerTypeInference) {
			// The Hashtable serves only as a seen-keys set, so the first item for each key wins
			// and input order is kept. forCompilerTypeInference is never read.
			Hashtable keyToValue = new Hashtable(items.Length);
			ArrayList filteredItems = new ArrayList(items.Length);
			foreach (T val in items) {
				T1 key = getKey(val);
				if (!keyToValue.ContainsKey(key)) {
					keyToValue[key] = null;
					filteredItems.Add(val);
				}
			}
			return (T[])filteredItems.ToArray(typeof(T));
		}

		public static string readFileText(string path) {
			return File.ReadAllText(path);
		}

		/// <summary>
		/// Opening with FileShare.None fails with IOException while another handle is open.
		/// FileNotFoundException and DirectoryNotFoundException also derive from IOException, so a
		/// missing file returns true as well. Other exceptions propagate.
		/// </summary>
		public static bool isLockedFile(string path) {
			FileStream stream = null;
			try {
				FileInfo file = new FileInfo(path);
				stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
			} catch (IOException ex) {

				Logger.Error(ex, String.Format("Utils.isLockedFile: IO exception caught for file {0}.", path));

				return true;
			} finally {
				if (stream != null)
					stream.Close();
			}

			//file is not locked
			return false;
		}

		/// <summary>
		/// Gives the same "_xhhhh_" form as EncodeCharacters, using the big-endian UTF-16 bytes of
		/// each char outside [a-zA-Z0-9_], e.g. '-' gives bytes 00 2D and so "_x002d_". Unlike
		/// EncodeMetadataItem, it does no prefix or digit handling.
		/// </summary>
		public static string encodeFieldName(string name) {
			String retVal = String.Empty;

			foreach (char ch in name) {
				String strChar = ch.ToString();
				if (!Regex.Match(strChar, "[a-zA-Z0-9_]").Success) {
					byte[] buffer = System.Text.Encoding.BigEndianUnicode.GetBytes(strChar);
					retVal += "_x";
					foreach (byte b in buffer) {
						retVal += b.ToString("X2").ToLowerInvariant();
					}
					retVal += "_";
				}
				else {
					retVal += strChar;
				}
			}

			return retVal;
		}

		/// <summary>
		/// With recursive false, a folder that is not empty makes Directory.Delete throw
		/// IOException; a missing folder does nothing.
		/// </summary>
		public static void deleteFolder(string name, bool recursive) {
			if (Directory.Exists(name)) {
				Directory.Delete(name, recursive);
			}
		}

		public static bool isRTLString(string str) {
			if (CultureUtils.isEmpty(str))
				return false;

			try {
				// True if any one character lies in the Arabic, Hebrew, Syriac or Thaana Unicode
				// blocks.
				Match m = Regex.Match(str, @"\p{IsArabic}|\p{IsHebrew}|\p{IsSyriac}|\p{IsThaana}", RegexOptions.IgnoreCase);
				return m.Success;
			} catch (Exception e) {
				Logger.Error(e, "isRTLString failed for string {0}", str);
			}
			return false;
		}

		// convert a mixed-case name to a title (e.g. "MySite" to "My Site").
		public static string mixedCaseToTitle(Object val) {
			// Besides upper-casing the first character, a space goes before every uppercase letter
			// not already preceded by whitespace, so consecutive capitals are split too: "ABC"
			// gives "A B C".
			string str = val == null ? null : (val as string ?? val.ToString());
			if (CultureUtils.isEmpty(str))
				return str;
			StringBuilder sb = new StringBuilder(str.Length + 5);
			sb.Append(char.ToUpper(str[0]));
			for (int i = 1; i < str.Length; i++) {
				char c = str[i];
				if (char.IsUpper(c) && !char.IsWhiteSpace(str[i - 1]))
					sb.Append(' ');
				sb.Append(c);
			}
			return sb.ToString();
		}
		public static string BackslashReplaceString = "#bcks;";
	}


}
