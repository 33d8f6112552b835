// Stand-in for java.util.TimeZone (the Java class library, served by IKVM in the product), over TimeZoneInfo.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace java.util
{
    [Serializable]
    public class TimeZone : java.lang.Object
    {
        private static TimeZone _default;
        private readonly TimeZoneInfo _zone;
        private readonly string _id;

        private TimeZone(TimeZoneInfo zone, string id) { _zone = zone; _id = id; }

        public static TimeZone getDefault() => _default ?? new TimeZone(TimeZoneInfo.Local, TimeZoneInfo.Local.Id);
        public static void setDefault(TimeZone zone) { _default = zone; }

        /// <summary>GMT/UTC, GMT±hh[:mm], or a system zone id; anything else gives GMT, as in Java.</summary>
        public static TimeZone getTimeZone(string id)
        {
            if (id == "GMT" || id == "UTC") return new TimeZone(TimeZoneInfo.Utc, id);
            var m = Regex.Match(id, @"^GMT([+-])(\d{1,2}):?(\d{2})?$");
            if (m.Success)
            {
                var offset = new TimeSpan(int.Parse(m.Groups[2].Value), m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0, 0);
                if (m.Groups[1].Value == "-") offset = -offset;
                return new TimeZone(TimeZoneInfo.CreateCustomTimeZone(id, offset, id, id), id);
            }
            try { return new TimeZone(TimeZoneInfo.FindSystemTimeZoneById(id), id); }
            catch (TimeZoneNotFoundException) { return new TimeZone(TimeZoneInfo.Utc, "GMT"); }
            catch (InvalidTimeZoneException) { return new TimeZone(TimeZoneInfo.Utc, "GMT"); }
        }

        public virtual string getID() => _id;
        public virtual string getDisplayName() => _zone.DisplayName;
        public virtual int getRawOffset() => (int)_zone.BaseUtcOffset.TotalMilliseconds;
        public virtual int getOffset(long date) => (int)_zone.GetUtcOffset(Date.toDateTime(date)).TotalMilliseconds;

        internal string getShortName(long date)
        {
            if (_zone == TimeZoneInfo.Utc) return _id;
            int minutes = getOffset(date) / 60000;
            return "GMT" + (minutes < 0 ? "-" : "+") + (Math.Abs(minutes) / 60).ToString("00", CultureInfo.InvariantCulture) + ":" + (Math.Abs(minutes) % 60).ToString("00", CultureInfo.InvariantCulture);
        }

        public override object clone() => new TimeZone(_zone, _id);
        public override bool equals(object obj) => obj is TimeZone z && z._id == _id;
        public override int hashCode() => _id.GetHashCode();
    }
}
