/*
 * Reads a transition rule from XML into a month, a weekday, a weekday-of-month pattern and a time
 * of day. The transitionRule element's month, day and weekdayOfMonth attributes fill month, day
 * and dayIndex, and a transitionTime element fills hour and minutes. Each element is found as the
 * first descendant of root with that tag name. A missing element leaves its fields at their
 * defaults, while a present part that fails to parse makes parseXML return null.
 */
using System;
using System.Xml;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary
{
    public class DateTransitionRule
    {
        /**
        <transitionRule month="2" day="su" weekdayOfMonth="last" calendarGUID="{C4A7A656-367A-4158-8311-9266AE111D97}" transitionType="endsListing">
                <transitionTime>02:00:00</transitionTime>
                <lastCalendarWeekStart>2014-04-08T00:00:00.000Z</lastCalendarWeekStart>
                <lastCalendarWeekEnd>2014-04-12T00:00:00.000Z</lastCalendarWeekEnd>
        </transitionRule>
        **/

        public int month;
        public DayOfWeek day;
        public int hour;
        public int minutes;
        public DayIndexPattern dayIndex;

        internal static DateTransitionRule parseXML(XmlElement root)
        {
            DateTransitionRule result = new DateTransitionRule();

            // With no transitionRule element, month, day and dayIndex stay at their defaults (0,
            // Sunday and the enum's zero value) rather than failing.
            XmlElement transitionRule = GetFirstElement(root, "transitionRule");
            if (transitionRule != null)
            {
                if (transitionRule.Attributes["month"] == null 
                    || !CultureUtils.InvTryParse(transitionRule.Attributes["month"].Value, out result.month))
                    return null;

                XmlAttribute day = transitionRule.Attributes["day"],
                    weekdayOfMonth = transitionRule.Attributes["weekdayOfMonth"];

                // Day codes must be the exact lowercase two-letter forms; e.g. "Su" fails and the
                // whole rule is rejected.
                if (day == null || String.IsNullOrEmpty(day.Value) || !result.parseDaysInWeek(day.Value))
                    return null;
                if (weekdayOfMonth == null || String.IsNullOrEmpty(weekdayOfMonth.Value) || !result.parseDayIndex(weekdayOfMonth.Value))
                    return null;
            }
            XmlElement transitionTime = GetFirstElement(root, "transitionTime");
            if(transitionTime != null)
            {
                if (transitionTime != null && CultureUtils.NotEmpty(transitionTime.InnerText))
                    if (!result.parseHour(transitionTime.InnerText))
                        return null;
            }
            return result;
        }

        private static XmlElement GetFirstElement(XmlElement root, string name)
        {
            XmlNodeList nodes = root.GetElementsByTagName(name);
            if (nodes.Count > 0)
                return (XmlElement)nodes[0];
            else
                return null;
        }
        private bool parseDaysInWeek(string val)
        {
            switch (val)
            {
                case "su": day = DayOfWeek.Sunday; break;
                case "mo": day = DayOfWeek.Monday; break;
                case "tu": day = DayOfWeek.Tuesday; break;
                case "we": day = DayOfWeek.Wednesday; break;
                case "th": day = DayOfWeek.Thursday; break;
                case "fr": day = DayOfWeek.Friday; break;
                case "sa": day = DayOfWeek.Saturday; break;
                default: return false;
            }
            return true;
        }

        private bool parseDayIndex(string indexStr)
        {
            try
            {
                // Enum.Parse is case-sensitive and also accepts numeric strings; any exception,
                // including one for an unknown name, is reported as false.
                dayIndex = (DayIndexPattern)Enum.Parse(typeof(DayIndexPattern), indexStr);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private bool parseHour(string hourStr)
        {
            TimeSpan span;
            // TimeSpan.TryParse accepts values such as "02:00:00", giving hour 2 and minutes 0;
            // seconds are dropped, and a day part as in "1.02:30" still leaves hour 2 and minutes
            // 30.
            if (!TimeSpan.TryParse(hourStr, out span))
                return false;
            this.hour = span.Hours;
            this.minutes = span.Minutes;
            return true;
        }
    }
}
