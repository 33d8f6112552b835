/*
 * Converts between java.util Date and Calendar values and the date-time objects handled by Utils.
 * It also supplies date, time and first-day-of-week settings taken from the user's Windows
 * regional settings under Control Panel\International, read with JRegUtil. The date-format and
 * separator getters fall back to Utils when the registry value is null or the JUIUtil.IKVM flag is
 * off. Conversions pass through a Calendar built in JTextUtil.locale and exchange year, one-based
 * month, day, hour, minute and second, dropping milliseconds. Formatting and parsing go to Utils,
 * and the Date overloads first convert to the object form.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.win32;
using com.daltedor.configurations;
using com.daltedor.utils;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.text;
using java.util;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar
{
    public class DateTimeConverter : Object
    {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Logger Log;
        public const string shortTimePattern = "sShortTime";
 public const string longTimePattern = "sTimeFormat";
 public const string timeSeparator = "sTime";
 public const string shortDatePattern = "sShortDate";
 public const string longDatePattern = "sLongDate";
 public const string dateTimeRegKey = "Control Panel\\International";
 private const string SECONDS_PATTERN_1 = ".*(:s*).*";
 private const string SECONDS_PATTERN_2 = ".*(s*:).*";
 public const string firstDayOfWeek = "iFirstDayOfWeek";
 /// <summary>
 /// Created on first use by getCallerId and handed to Logger.getLogger in the static constructor.
 /// </summary>
 [System.Runtime.CompilerServices.SpecialName]
        private static CallerID callerId;
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(153)]
 public static object convertToDateTime(Date dt)
 {
     return convertToDateTime(dt, false);
 }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(23)]
 public DateTimeConverter()
 {
 }

        [LineNumberTable(new byte[] { 159, 127, 129, 67, 123 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getDateFormatString(bool shortPattern)
        {
            // Reads sShortDate when shortPattern is true and sLongDate otherwise. The registry
            // string is used only when it is present and the JUIUtil.IKVM flag is set; in every
            // other case Utils supplies the pattern.
            object obj = JRegUtil.readUserRegistryValue("Control Panel\\International", !shortPattern ? "sLongDate" : "sShortDate");
            return (((obj != null) && com.daltedor.common.JUIUtil.IKVM) ? Object.instancehelper_toString(obj) : Utils.getDateFormatString(shortPattern, false));
        }

        [LineNumberTable(new byte[]
		{
			159, 125, 97, 67, 124, 113, 103, 127, 122,
			171
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getTimeFormatString(bool shortPattern)
        {
            string result;
            // The short time format is derived from the long one only when all three hold: the
            // JUIUtil.IKVM flag is set, the Windows major version is below 6, and a short pattern
            // is asked for. Every other case goes straight to Utils.
            if (com.daltedor.common.JUIUtil.IKVM && (org.eclipse.swt.@internal.win32.OS.WIN32_MAJOR < 6) && shortPattern)
            {
                object obj = JRegUtil.readUserRegistryValue("Control Panel\\International", "sTimeFormat");
                if (obj != null)
                {
                    string text = Object.instancehelper_toString(obj);
                    // Seconds are removed along with the separator on whichever side it sits. With
                    // separator ':', 'HH:mm:ss' loses ':ss' and becomes 'HH:mm', while 'ss:HH:mm'
                    // loses 'ss:'. A format with neither form is returned unchanged, and the
                    // separator is read from the registry once for each form.
                    string text2 = String.valueOf((object)getTimeSeparator()) + "ss";
                    string text3 = text.Replace(text2, "");
                    string text4 = "ss" + String.valueOf((object)getTimeSeparator());
                    result = text3.Replace(text4, "");
                }
                else
                {
                    // With no long time format in the registry, Utils gives the short pattern
                    // instead.
                    result = Utils.getTimeFormatString(true, false);
                }
            }
            else
            {
                result = Utils.getTimeFormatString(shortPattern, false);
            }
            return result;
        }

        [LineNumberTable(new byte[] { 159, 128, 66, 113 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getTimeSeparator()
        {
            object obj = JRegUtil.readUserRegistryValue("Control Panel\\International", "sTime");
            // The registry is read in every case, but its value is used only when the flag is set
            // and the value is non-null. getTimeFormatString relies on this separator to strip
            // seconds.
            return (com.daltedor.common.JUIUtil.IKVM && obj != null) ? Object.instancehelper_toString(obj) : Utils.getTimeSeparator(false);
        }

        [LineNumberTable(new byte[] { 159, 121, 129, 67, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object parseDate(string value, bool isDateOnly)
        {
            // Utils does the parsing. For date-only values the result is then cut down by
            // getDateOnly, and the ViewConfiguration setting DateOnlyUseUtcMidday supplies its
            // useUtcMidday argument.
            object obj = Utils.parseDateTime(value);
            return (!isDateOnly) ? obj : getDateOnly(obj, ViewConfiguration.DateOnlyUseUtcMidday.isTrue());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 113, 97, 67 })]
        public static object getDateOnly(object dateTime, bool useUtcMidday)
        {
            return Utils.getDateOnly(dateTime, useUtcMidday);
        }

        [LineNumberTable(new byte[] { 159, 118, 97, 67 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string formatDate(Date javaDateTime, bool isDateOnly)
        {
            // The Date is first turned into the object form from its local fields (utc false), and
            // that object is then formatted with toLocal true.
            return formatDate(convertToDateTime(javaDateTime), isDateOnly);
        }

        [LineNumberTable(new byte[] { 159, 116, 161, 67 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string formatDate(object dateTime, bool isDateOnly)
        {
            return formatDate(dateTime, isDateOnly, true);
        }

        [LineNumberTable(new byte[] { 159, 114, 65, 69 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string formatDate(object dateTime, bool isDateOnly, bool toLocal)
        {
            return Utils.formatDateTimeString(dateTime, isDateOnly, toLocal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 111, 161, 67 })]
        public static Date convertToDate(object dateTime, bool utc)
        {
            return convertToCalendar(dateTime, utc).getTime();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 108, 129, 67, 115, 103, 123, 106 })]
        public static Calendar convertToCalendar(object dateTime, bool utc)
        {
            // The array holds year, one-based month, day, hour, minute and second, taken as UTC
            // fields when utc is true and as local fields otherwise. The month is lowered by one
            // because Calendar months start at zero, so a month of 1 becomes 0.
            int[] array = (!utc) ? Utils.getDateValues(dateTime) : Utils.getUtcDateValues(dateTime);
            Calendar calendar = getCalendar();
            calendar.set(array[0], array[1] - 1, array[2], array[3], array[4], array[5]);
            // getInstance starts from the current time, so without this
            // reset its milliseconds would carry into the result.
            calendar.set(Calendar.MILLISECOND, 0);
            return calendar;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(41)]
        private static Calendar getCalendar()
        {
            // Each call returns a new Calendar in JTextUtil.locale, so no two callers ever share
            // one.
            return Calendar.getInstance(JTextUtil.locale);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 103, 129, 67, 103, 104 })]
        public static object convertToDateTime(Date dt, bool utc)
        {
            // The Date is placed in a fresh locale calendar so that its fields can be read, and
            // the utc flag is passed on unchanged.
            Calendar calendar = getCalendar();
            calendar.setTime(dt);
            return convertToDateTime(calendar, utc);
        }

        [LineNumberTable(new byte[] { 159, 101, 129, 67, 104, 106, 104, 105, 105, 234, 58 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object convertToDateTime(Calendar calendar, bool utc)
        {
            // MONTH is zero-based, so +1 is added.
            // Milliseconds are not passed on.
            return Utils.getDateTime(calendar.get(Calendar.YEAR), calendar.get(Calendar.MONTH) + 1, calendar.get(Calendar.DAY_OF_MONTH), calendar.get(Calendar.HOUR_OF_DAY), calendar.get(Calendar.MINUTE), calendar.get(Calendar.SECOND), utc);
        }

        [LineNumberTable(new byte[] { 159, 136, 98, 26 })]
        static DateTimeConverter()
        {
            // Runs once when the class is first used, and the getCallerId call here creates the
            // CallerID.
            Log = Logger.getLogger(ClassLiteral<DateTimeConverter>.Value.getName(), getCallerId());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 130, 129, 67, 118, 63, 24 })]
        public static DateFormat getFormatter(bool isDateOnly)
        {
            SimpleDateFormat result;
            if (isDateOnly)
            {
                // A new SimpleDateFormat is built on every call. It uses the short date pattern,
                // followed by a space and the short time pattern when time is included; long
                // patterns are never used here.
                result = new SimpleDateFormat(getDateFormatString(true));
            }
            else
            {
                result = new SimpleDateFormat(String.valueOf((object)getDateFormatString(true)) + " " + String.valueOf((object)getTimeFormatString(true)));
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(81)]
        public static object parseDate(string value)
        {
            return parseDate(value, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(92)]
        public static string formatDate(Date javaDateTime)
        {
            return formatDate(javaDateTime, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(102)]
        public static string formatDate(object dateTime)
        {
            return formatDate(dateTime, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(122)]
        public static Date convertToDate(object dateTime)
        {
            return convertToDate(dateTime, false);
        }

        [LineNumberTable(new byte[] { 159, 109, 97, 67 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int[] getDateValues(object dateTime, bool utc)
        {
            // Chooses between UTC and local fields the same way convertToCalendar does, but
            // returns the raw array.
            return (!utc) ? Utils.getDateValues(dateTime) : Utils.getUtcDateValues(dateTime);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 106, 162, 104 })]
        public static Date localToUTC(Date date)
        {
            // The Date is read as local fields and then rebuilt from that value's UTC fields
            // inside a local calendar. As a result, the returned Date's local field values equal
            // the UTC fields of the input.
            object value = convertToDateTime(date);
            return convertToCalendar(value, true).getTime();
        }

        [LineNumberTable(new byte[]
		{
			159, 98, 66, 156, 127, 6, 99, 99, 99, 99,
			99, 99, 163
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int getFirstDayOfWeek()
        {
            int firstDayOfWeek;
            // The registry value is turned into text and parsed, with -1 as the second argument.
            // Values 0 to 6 map onto java.util.Calendar day constants: 0 becomes MONDAY (2), each
            // step adds one up to 5 as SATURDAY (7), and 6 becomes SUNDAY (1).
            switch (JTextUtil.invParseInt(String.valueOf((object)JRegUtil.readUserRegistryValue("Control Panel\\International", "iFirstDayOfWeek")), -1))
            {
                case 0:
                    firstDayOfWeek = 2;
                    break;
                case 1:
                    firstDayOfWeek = 3;
                    break;
                case 2:
                    firstDayOfWeek = 4;
                    break;
                case 3:
                    firstDayOfWeek = 5;
                    break;
                case 4:
                    firstDayOfWeek = 6;
                    break;
                case 5:
                    firstDayOfWeek = 7;
                    break;
                case 6:
                    firstDayOfWeek = 1;
                    break;
                default:
                    // Any other number takes the first day of week from JTextUtil's regional
                    // locale.
                    firstDayOfWeek = Calendar.getInstance(JTextUtil.getRegionalLocale()).getFirstDayOfWeek();
                    break;
            }
            return firstDayOfWeek;
        }

        internal static CallerID getCallerId()
        {
            // Created on the first call and reused on every later one.
            if (callerId == null)
            {
                callerId = new CallerIdImpl();
            }
            return callerId;
        }

        /// <summary>
        /// An empty subclass whose only use is to provide a CallerID instance.
        /// </summary>
        private sealed class CallerIdImpl : CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
