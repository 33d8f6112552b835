/*
 * Wraps a SharePoint date/time field. Values are stored in UTC and returned in local time.
 * Date-only fields are trimmed to a date, optionally after shifting into a configured server time
 * zone. That time zone, the list of fields it applies to, and a reflected daylight-saving check
 * are set up once in shared static state on first use. FilterableDate supports comparisons and
 * filtering by calendar day only.
 */
using System;
using System.Reflection;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.utils;
using com.daltedor.configurations;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    internal class SPDateTimeValue : SPValue, DateTimeValue, ValueWithFormat
    {
        public SPDateTimeValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {

        }

        /// <summary>
        /// Wraps a date with its time part dropped. Two values on the same day compare and hash as
        /// equal, and null sorts before any date.
        /// </summary>
        public class FilterableDate : IComparable
        {
            public FilterableDate(DateTime inp)
            {
                _date = inp.Date;                    
            }
            public int CompareTo(Object obj)
            {
                if (obj == null) return 1;
                return _date.CompareTo(((FilterableDate)obj)._date);
            }
            public override bool Equals(Object obj)
            {
                return (obj is FilterableDate && _date == ((FilterableDate)obj)._date);
            }
            public override int GetHashCode()
            {
                return _date.GetHashCode();
            }
            public override string ToString()
	        {
                // Prints the date in the current culture's short date pattern.
                return _date.ToString("d");
	        }
            private readonly DateTime _date;
        }

        public override bool hasValue()
        {
            return (getNodeValue() is DateTime);
        }

        public override object[] getComparableValues()
        {
            return new FilterableDate[] { new FilterableDate((DateTime)getValue()) };
        }

        public void clearValue()
        {
            setNodeValue(null);
        }
        private static readonly Object DateOnlyServerLock = new Object();
        private static StringClosedDictionary<string> DateOnlyFieldNames;
        private static Object TimeZoneInfoInstance;
        private static MethodInfo IsDaylightSavingTimeMethod;
        /// <summary>
        /// Null means the shared fields below are not yet set up. After setup it is true only when
        /// a server time zone is configured.
        /// </summary>
        private static bool? DateOnlyUseServerTZ;
        private static void DateOnlInityServerFields()
        {
            // The lock plus the null check make setup run once, even under concurrent calls. When
            // no time zone is configured, the method returns early with DateOnlyUseServerTZ false
            // and the other fields left null.
            lock (DateOnlyServerLock)
            {
                if (DateOnlyUseServerTZ != null) return;
                string mcsharePointTZ = ViewConfiguration.DateOnlySharePointTimeZone.getValue();
                DateOnlyUseServerTZ = mcsharePointTZ.NotEmpty();
                if (DateOnlyUseServerTZ == false) return;
                // Configured field names are split on commas or semicolons and matched ignoring
                // case.
                DateOnlyFieldNames = new StringClosedDictionary<string>(StringComparer.OrdinalIgnoreCase, ViewConfiguration.DateOnlyFields.getValue().SplitAndTrim(",", ";"), a => a);
                var systemTZType = Type.GetType("System.TimeZoneInfo") ;
                // TimeZoneInfo is resolved by reflection, looked up by the configured id.
                TimeZoneInfoInstance = systemTZType.GetMethod("FindSystemTimeZoneById").Invoke(null, new string[] { mcsharePointTZ });
                IsDaylightSavingTimeMethod = systemTZType.GetMethod("IsDaylightSavingTime", new Type[] { typeof(DateTime) });
            }
        }

        public object getValue()
        {
            var def = getDefinition() as DateTimeFieldDefinition;
            // The stored node value must be a DateTime; it is kept in UTC by setValue.
            var temp = ((DateTime)getNodeValue()).ToLocalTime();
            if (def.isDateOnly())
            {
                DateOnlInityServerFields();
                if (DateOnlyUseServerTZ == true && DateOnlyFieldNames["true", def.getName(), def.getDisplayName()] != null)
                {
                    var isDst = (bool)IsDaylightSavingTimeMethod.Invoke(TimeZoneInfoInstance, new Object[] { temp });
                    // The local time minus its local offset gives UTC. That value is then shifted
                    // by an extra 60 minutes during daylight saving time in the configured zone,
                    // minus the library's getUtcOffset in minutes. For example, local 10:00 at
                    // UTC+2 becomes 08:00; with DST on and an offset of -60, 120 minutes are
                    // added, giving 10:00.
                    var diffOfTwoTimeZones = (temp - TimeZone.CurrentTimeZone.GetUtcOffset(temp)) + new TimeSpan(0, (isDst ? 60 : 0) - _impl.getLibrary().getUtcOffset(), 0);
                    // Either way, the result passes through getDateOnly, with a flag from
                    // configuration that selects the UTC-midday variant.
                    return com.daltedor.utils.Utils.getDateOnly(diffOfTwoTimeZones, ViewConfiguration.DateOnlyUseUtcMidday.isTrue());
                }
                return com.daltedor.utils.Utils.getDateOnly(temp, ViewConfiguration.DateOnlyUseUtcMidday.isTrue());
            }
            else
            {
                return temp;
            }
        }

        public void setValue(Object val)
        {
            setNodeValue(((DateTime)val).ToUniversalTime() );
        }


        protected override int compareToInternal(object other)
        {
            if (!(other is DateTimeValue) )
                throw new ArgumentException("The value to compare must be of type " + GetType());

            return DateTime.Compare((DateTime)(getValue()), (DateTime)(((DateTimeValue)other).getValue()));

        }

        public String getFormattedValue()
        {
            // Uses the "o" round-trip format, which keeps the full precision and the DateTime
            // kind.
            return ((DateTime)(getValue())).ToString("o");
        }
    }
}
