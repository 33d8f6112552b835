/*
 * Turns a recurrence rule string into read-only recurrence settings and picks a calendar expander
 * for it. Parse handles two exact short strings directly. Any other string is loaded as XML and
 * read in a fixed order: the first day of the week, then the repeat pattern element, then the stop
 * condition. Each step writes private fields that the getters expose. ToString and getDescription
 * hand the whole instance to RecurrentDataFormatter. getExpander builds an expander from the
 * pattern on its first call and caches it.
 */
using System;
using System.Xml;
using com.daltedor.contentlibrary.sharepoint.calendar;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint
{
    class SPRecurrenceData:RecurrentData
    {

        /// <summary>
        /// Stays -1 when a daily rule has no dayFrequency attribute.
        /// </summary>
        private int _frequency = -1;
        private RecurrencePattern _pattern;
        /// <summary>
        /// Index 0 is Sunday through 6 for Saturday. It stays null for the two shortcut strings,
        /// because only the XML path allocates it.
        /// </summary>
        private bool[] _daysInWeek = null;
        private bool _weekDay = false;
        private bool _weekendDay = false;
        private bool _everyDay = false;
        /// <summary>
        /// -1 means no numeric day attribute was read, including the ByDay variants where "day" is
        /// a flag.
        /// </summary>
        private int _dayInMonth = -1;
        private int _monthInYear = -1;
        private DayOfWeek _firstDayOfWeek;
        /// <summary>
        /// 0 until parseStopMethod runs, which resets it to -1 unless a repeatInstances count is
        /// found, so shortcut strings keep 0.
        /// </summary>
        private int _repeatInstances = 0;
        private DateTime _endDate;
        private StopRecurrentMethod _stopMethod;
        DayIndexPattern _nthPattern = DayIndexPattern.NONE;
        /// <summary>
        /// Cached by getExpander, so the item passed on the first call is the only one any expander
        /// is built with.
        /// </summary>
        CalenarItemExpander _expander;

        private SPRecurrenceData() { }

        /// <summary>
        /// A null recData throws NullReferenceException at the Equals call. Matching is exact and
        /// case-sensitive, so "every 1 day(s)" goes to the XML path and fails to load.
        /// </summary>
        public static SPRecurrenceData Parse(String recData)
        {
            SPRecurrenceData data = new SPRecurrenceData();

                // These two strings skip XML parsing, so every other field keeps its initializer
                // or default value.
                if (recData.Equals("Every 1 day(s)"))
                {//Add because of performance
                    data._frequency = 1;
                    data._pattern = RecurrencePattern.DAILY;
                }
                else if(recData.Equals("Every weekday"))
                {//Add because of performance
                    data._frequency = 1;
                    data._pattern = RecurrencePattern.DAILY;
                    data._weekDay = true;
                }
                else
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, DTDs or external entities referenced by the rule text are
                    // not fetched while loading.
                    doc.XmlResolver = null;
                    doc.LoadXml(recData);
                    // Expects the rule element to be the first child of the document's first node;
                    // another shape makes the cast or later lookups fail.
                    XmlElement rule = (XmlElement)doc.FirstChild.FirstChild;
                    data.parseRule(rule);
                }

            return data;
        }

        public RecurrencePattern getPattern()
        {
            return _pattern;
        }

        /// <summary>
        /// Later calls return the cached expander and ignore their item argument. An unrecognized
        /// pattern throws an Exception with an empty message and caches nothing.
        /// </summary>
        public CalenarItemExpander getExpander(CalendarItem item)
        {
            if (_expander != null)
                return _expander;

            switch (getPattern())
            {
                case RecurrencePattern.DAILY:
                    _expander = new DailyRecurranceExpander(item);
                    break;
                case RecurrencePattern.WEEKLY:
                    _expander = new WeeklyRecurranceExpander(item);
                    break;
                case RecurrencePattern.MONTHLY:
                    _expander = new MonthlyRecurrenceExpander(item);
                    break;
                case RecurrencePattern.YEARLY:
                    _expander = new YearlyRecurrenceExpander(item);
                    break;
                default:
                    throw new Exception("");
            }
            return _expander;
        }

        public int getFrequencey()
        {
            return _frequency;
        }

        public bool[] getDaysInWeek()
        {
            // Returns a copy, so callers cannot change the stored day flags.
            return _daysInWeek == null ? null : (bool[])_daysInWeek.Clone();
        }

        public int getDayInMonth()
        {
            return _dayInMonth;
        }

        public int getMonthInYear()
        {
            return _monthInYear;
        }

        public bool isOnWeekDays()
        {
            return _weekDay;
        }

        public bool isOnWeekend()
        {
            return _weekendDay;
        }

        public bool isOnEveryDay()
        {
            return _everyDay;
        }

        public DayOfWeek getFirstDayOfWeek()
        {
            return _firstDayOfWeek;
        }

        public int getNumberOfInstances()
        {
            return _repeatInstances;
        }

        public DateTime getEndDate()
        {
            return _endDate;
        }

        public StopRecurrentMethod getStopMethod()
        {
            return _stopMethod;
        }

        public DayIndexPattern getNthPattern()
        {
            return _nthPattern;
        }

        /// <summary>
        /// Serializes through the formatter and returns the inner XML of the node it builds.
        /// </summary>
        public override string ToString()
        {
            return new RecurrentDataFormatter(this).toXML().InnerXml;
        }

        public string getDescription()
        {
            return new RecurrentDataFormatter(this).getShortDescription();
        }

        #region SP_Rule_Parser
        /// <summary>
        /// If no repeat element exists, the list indexer yields null and reading FirstChild throws
        /// NullReferenceException.
        /// </summary>
        private void parseRule(XmlElement rule)
        {
            parseFirstDayOfWeek(rule);
            parseRepeat((XmlElement)rule.GetElementsByTagName("repeat")[0].FirstChild);
            parseStopMethod(rule);
        }

        /// <summary>
        /// parsePattern runs first so an unknown element name throws before any optional attributes
        /// are read. The other steps only read attributes that may be absent.
        /// </summary>
        private void parseRepeat(XmlElement repeatElement)
        {
            parsePattern(repeatElement);
            parseDaysInWeek(repeatElement);
            parseEveryWeekDay(repeatElement);
            parseEveryWeekend(repeatElement);
            parseNthPattern(repeatElement);
            parseDayInMonth(repeatElement);
            parseMonthInYear(repeatElement);
        }


        /// <summary>
        /// Example: &lt;monthly monthFrequency="3" day="15"/&gt; gives MONTHLY with frequency 3.
        /// Only the daily frequency is optional; a missing frequency on the other patterns throws
        /// NullReferenceException.
        /// </summary>
        private void parsePattern(XmlElement rule)
        {
            switch (rule.Name)
            {
                case "daily":
                    _pattern = RecurrencePattern.DAILY;
                    XmlAttribute attr = rule.Attributes["dayFrequency"];
                    if (attr != null)
                        _frequency = CultureUtils.InvParseInt(attr.Value);
                    return;
                case "weekly":
                    _pattern = RecurrencePattern.WEEKLY;
                    _frequency = CultureUtils.InvParseInt(rule.Attributes["weekFrequency"].Value);
                    return;
                case "monthly":
                case "monthlyByDay":
                    _pattern = RecurrencePattern.MONTHLY;
                    _frequency = CultureUtils.InvParseInt(rule.Attributes["monthFrequency"].Value);
                    return;
                case "yearly":
                case "yearlyByDay":
                    _pattern = RecurrencePattern.YEARLY;
                    _frequency = CultureUtils.InvParseInt(rule.Attributes["yearFrequency"].Value);
                    return;
                default:
                    throw new Exception("Could not identify recurrence pattern: " + rule.Name);   
            }
        }

        /// <summary>
        /// Always allocates all seven slots, so a weekly rule with no day attributes yields all
        /// false rather than null.
        /// </summary>
        private void parseDaysInWeek(XmlElement rule)
        {
            _daysInWeek = new bool[7];
            _daysInWeek[0] = containsDay("su",rule);
            _daysInWeek[1] = containsDay("mo",rule);
            _daysInWeek[2] = containsDay("tu",rule);
            _daysInWeek[3] = containsDay("we",rule);
            _daysInWeek[4] = containsDay("th",rule);
            _daysInWeek[5] = containsDay("fr",rule);
            _daysInWeek[6] = containsDay("sa",rule);
        }

        /// <summary>
        /// Takes the first firstDayOfWeek element anywhere under the rule; if none exists,
        /// InnerText throws. Unrecognized text leaves the field at its default, DayOfWeek.Sunday.
        /// </summary>
        private void parseFirstDayOfWeek(XmlElement rule)
        {
           XmlNode fdoW = rule.GetElementsByTagName("firstDayOfWeek")[0];
           switch (fdoW.InnerText)
            {
                case "su":
                    _firstDayOfWeek = DayOfWeek.Sunday;
                    break;
                case "mo":
                    _firstDayOfWeek = DayOfWeek.Monday;
                    break;
                case "tu":
                    _firstDayOfWeek = DayOfWeek.Tuesday;
                    break;
                case "we":
                    _firstDayOfWeek = DayOfWeek.Wednesday;
                    break;
                case "th":
                    _firstDayOfWeek = DayOfWeek.Thursday;
                    break;
                case "fr":
                    _firstDayOfWeek = DayOfWeek.Friday;
                    break;
                case "sa":
                    _firstDayOfWeek = DayOfWeek.Saturday;
                    break;
            }
        }

        /// <summary>
        /// A repeatInstances count wins over windowEnd when both are present. If neither exists,
        /// the rule repeats forever.
        /// </summary>
        private void parseStopMethod(XmlElement rule)
        {
            _repeatInstances = -1;
            XmlNode repeatInstances = rule.GetElementsByTagName("repeatInstances")[0];
            if (repeatInstances != null)
            {
                _repeatInstances = CultureUtils.InvParseInt(((XmlElement)repeatInstances).InnerText);
                _stopMethod = StopRecurrentMethod.NUM_INSTANCES_LIMIT;
            }
            else
            {
                XmlNode windowEnd = rule.GetElementsByTagName("windowEnd")[0];
                if (windowEnd != null)
                {
                    _endDate = CultureUtils.InvParseDate(((XmlElement)windowEnd).InnerText);
                    _stopMethod = StopRecurrentMethod.END_TIME;
                }
                else
                    _stopMethod = StopRecurrentMethod.REPEAT_FOREVER; 
            }
        }

        /// <summary>
        /// An absent attribute counts as false, and a present value counts only if Utils.IsTrue
        /// accepts it.
        /// </summary>
        private bool containsDay(string day, XmlElement rule)
        {
            XmlAttribute toCheck = rule.Attributes[day];
            return toCheck != null && com.daltedor.utils.Utils.IsTrue(toCheck.Value);
         }

        private void parseEveryWeekDay(XmlElement rule)
        {
           XmlAttribute weekday = rule.Attributes["weekday"];
           if (weekday != null)
               _weekDay = com.daltedor.utils.Utils.IsTrue(weekday.Value);
        }

        private void parseEveryWeekend(XmlElement rule)
        {
            XmlAttribute weekendDay = rule.Attributes["weekend_day"];
            if (weekendDay != null)
                _weekendDay = com.daltedor.utils.Utils.IsTrue(weekendDay.Value);
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and throws ArgumentException for a name not defined in
        /// DayIndexPattern.
        /// </summary>
        private void parseNthPattern(XmlElement rule)
        {
            XmlAttribute weekOfMonthPatern = rule.Attributes["weekdayOfMonth"];
            if (weekOfMonthPatern != null)
                _nthPattern = (DayIndexPattern)Enum.Parse(typeof(DayIndexPattern), weekOfMonthPatern.Value);
        }

        /// <summary>
        /// On the ByDay variants "day" is a flag. For example, &lt;monthlyByDay day="TRUE"/&gt;
        /// sets _everyDay, while &lt;monthly day="15"/&gt; sets _dayInMonth to 15.
        /// </summary>
        private void parseDayInMonth(XmlElement rule)
        {
            XmlAttribute day = rule.Attributes["day"];
            if (day != null)
            {
                if (rule.Name == "monthlyByDay" || rule.Name == "yearlyByDay")
                    _everyDay = com.daltedor.utils.Utils.IsTrue(day.Value);
                else
                    _dayInMonth = CultureUtils.InvParseInt(day.Value);
           }
        }

        /// <summary>
        /// Stays -1 when the month attribute is absent, as on daily and weekly rules.
        /// </summary>
        private void parseMonthInYear(XmlElement rule)
        {
            XmlAttribute month = rule.Attributes["month"];
            if(month!=null)
                _monthInYear = CultureUtils.InvParseInt(month.Value);
        }
        #endregion SP_Rule_Parser
    }
}
