/*
 * Static calendar helpers. They find the nth weekday of a month, add an instance date to a
 * workspace link, and convert times between client-local and SharePoint-local. Conversion takes
 * its source in this order: the item's SPTimeZoneRule, then the item's .NET time zone id, then the
 * parent SPCalendarLibrary's localize methods. All-day events and DateTime.MaxValue pass through
 * unchanged in both directions. The static constructor builds a reverse map from resource text to
 * key names "Tz0" to "Tz89", skipping keys that have no resource.
 */
using System;
using System.Collections;
using System.Resources;

namespace com.daltedor.contentlibrary.sharepoint.calendar
{
	internal class CalendarUtils
	{
        /// <summary>
        /// Maps a resource value to its key; if two keys share a value, the later key wins.
        /// </summary>
        static private Hashtable _spTimeZones;
        static CalendarUtils()
        {
            _spTimeZones = new Hashtable();
            for (int i = 0; i < 90; i++)
            {
                String key = "Tz" + i;
                String value = SPTimeZones.ResourceManager.GetString(key);
                if (value != null)
                    _spTimeZones[value] = key;
            }
        }
        /// <summary>
        /// Scans forward from the 1st to the first matching weekday, then adds whole weeks. last
        /// tries the fifth occurrence, 28 days on, and falls back to the fourth if that leaves the
        /// month. For a 31-day month whose first Monday is the 1st, last Monday is the 29th.
        /// </summary>
        public static DateTime getNthDayOfWeek(DateTime specificMonth, DayOfWeek day, DayIndexPattern pattern)
		{
			DateTime dt = new DateTime(specificMonth.Year, specificMonth.Month, 1, specificMonth.Hour, specificMonth.Minute, specificMonth.Second);
			while(dt.DayOfWeek != day)
				dt = dt.AddDays(1);

			switch (pattern)
			{
				case DayIndexPattern.first :
					return dt;
				case DayIndexPattern.second :
					return dt.AddDays(7);
				case DayIndexPattern.third :
					return dt.AddDays(14);
				case DayIndexPattern.fourth :
					return dt.AddDays(21);
				case DayIndexPattern.last :
					DateTime dt2 = dt.AddDays(28);
					if (dt2.Month == dt.Month)
						return dt2;
					else
						return dt.AddDays(21);
				default :
					throw new Exception("Runtime Error");
			}
		}
        public static String addWorkspaceInstanceParam(String workspaceLink, DateTime instanceDate)
        {
            // Uses "&" only when a '?' appears after the link's first character. The link must
            // contain a comma, or Substring gets -1 and throws.
            String delim = workspaceLink.IndexOf('?') > 0 ? "&" : "?";
            // InstanceID is the date as yyyyMMdd and is inserted just before the first comma.
            String param = delim + "InstanceID=" + instanceDate.ToString("yyyyMMdd");
			int index = workspaceLink.IndexOf(',');
			return workspaceLink.Substring(0, index) + param + "," + workspaceLink.Substring(index+1);
        }
        /// <summary>
        /// With a rule, the time is first taken from the default zone to UTC and then passed to
        /// rule.FromUTC. With a zone id, it is converted straight from the default zone. Otherwise
        /// the parent library must be an SPCalendarLibrary, or the cast throws.
        /// </summary>
        public static DateTime clientLocalToSpLocal(DateTime dt, CalendarItem item)
        {
            if (item.isAllDayEvent() || dt.Equals(DateTime.MaxValue))
                return dt;
            // OLD WAY, using Obvaro's timezone class and DB field
            SPTimeZoneRule rule = (SPTimeZoneRule)item.getTimeZoneRule();
            if (rule != null)
            {
                dt = TimeZonesConverter.convertTimeZones(dt, TimeZonesConverter.DefaultId, "Etc/Universal");
                return rule.FromUTC(dt);
            }
            else
            {
                // NEW WAY, using .NET timezone class and DB field
                String igDotNetTZ = item.getTimeZoneId();
                if (String.IsNullOrEmpty(igDotNetTZ))
                    return ((SPCalendarLibrary)item.getParentLibrary()).localizeToServer(dt);
                else
                    return TimeZonesConverter.convertTimeZones(dt, TimeZonesConverter.DefaultId, igDotNetTZ);
            }
        }

        /// <summary>
        /// Inverse of clientLocalToSpLocal, using the same order of sources: the rule via UTC, then
        /// the zone id, then the library's localizeToClient.
        /// </summary>
        public static DateTime spLocalToClientLocal(DateTime dt, CalendarItem item)
        {
            if (item.isAllDayEvent() || dt.Equals(DateTime.MaxValue))
                return dt;
            SPTimeZoneRule rule = (SPTimeZoneRule)item.getTimeZoneRule();
            if (rule != null)
                return TimeZonesConverter.convertTimeZones(rule.toUTC(dt), "Etc/Universal", TimeZonesConverter.DefaultId);
            else
            {
                String igDotNetTZ = item.getTimeZoneId();
                if (String.IsNullOrEmpty(igDotNetTZ))
                    return ((SPCalendarLibrary)item.getParentLibrary()).localizeToClient(dt);
                else
                    return TimeZonesConverter.convertTimeZones(dt, igDotNetTZ, TimeZonesConverter.DefaultId);
            }
        }

        /// <summary>
        /// Returns its input unchanged.
        /// </summary>
        public static String getSPTimeZone(String tzId)
        {
            return tzId;
        }
	}
}
