/*
 * Describes a SharePoint time zone as a standard bias and an extra daylight bias in minutes, plus
 * optional daylight-start and standard-start transition rules. Parse builds one from XML, and
 * formatXML writes the current machine zone's biases using the same element names. FromUTC and
 * toUTC shift dates by the biases, adding the daylight bias only inside the window built from both
 * transition rules for the date's year.
 */
using System;
using System.Xml;
using System.Text;

using com.daltedor.contentlibrary.sharepoint.calendar;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint
{
	internal class SPTimeZoneRule : TimeZoneRule
	{
		private int _standardBias;
		private int _additionalDaylightBias;
		private DateTransitionRule _standartTimeTransitionRule;
		private DateTransitionRule _daylightTimeTransitionRule;

		private SPTimeZoneRule()
		{
		}

		/// <summary>
		/// Returns null when the XML cannot be loaded or read, which is logged, and also when
		/// either bias element is missing or not numeric, which is not logged.
		/// </summary>
		public static SPTimeZoneRule Parse(string recData)
		{
			SPTimeZoneRule rule = new SPTimeZoneRule();
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(recData);
				// The first child must be the rule element; any other node, such as an XML
				// declaration, makes the cast fail, and Parse then returns null.
				XmlElement ruleRoot = (XmlElement)doc.FirstChild;				
				if (rule.parseRule(ruleRoot)) return rule;

			}
			catch (Exception)
			{
				Logger.Error("Failed to parse timezone info: {0}", new object[]{recData});
			}
			return null;
		}

		/// <summary>
		/// Writes only the two biases, so a rule parsed back from this output has no transition
		/// rules and never applies daylight time.
		/// </summary>
		public static string formatXML()
		{
			TimeZone tz = TimeZone.CurrentTimeZone;
			DateTime now = DateTime.Now;

			// Values here are in seconds and are written as minutes with the sign flipped.
			// Example: UTC+2 in summer with a one-hour shift gives offset 10800, minus 3600 leaves
			// 7200, and the output is -120 and -60.
			int additionalDaylightBias = (int)tz.GetDaylightChanges(now.Year).Delta.TotalSeconds;
			int standardBias = (int)tz.GetUtcOffset(now).TotalSeconds; //time zone offset from UTC time
			if (tz.IsDaylightSavingTime(now))
				standardBias -= additionalDaylightBias;


			StringBuilder result = new StringBuilder();
			result.Append("<timzonerule>");
			result.Append("<standardBias>");
			result.Append(standardBias / -60);	  // in minutes
			result.Append("</standardBias>");
			result.Append("<additionalDaylightBias>");
			result.Append(additionalDaylightBias / -60);   // in minutes
			result.Append("</additionalDaylightBias>");
			result.Append("</timzonerule>");

			return result.ToString();
		}

		private bool parseRule(XmlElement rule)
		{
			// Both biases are required; the transition rules are optional and stay null when their
			// elements are absent.
			XmlElement el = GetFirstElement(rule, "standardBias");
			if (el == null || !CultureUtils.InvTryParse(el.InnerText, out _standardBias))
				return false;

			el = GetFirstElement(rule, "additionalDaylightBias");
			if (el == null || !CultureUtils.InvTryParse(el.InnerText, out _additionalDaylightBias))
				return false;

			el = GetFirstElement(rule, "standardDate");
			if (el != null)
				_standartTimeTransitionRule = DateTransitionRule.parseXML(el);

			el = GetFirstElement(rule, "daylightDate");
			if (el != null)
				_daylightTimeTransitionRule = DateTransitionRule.parseXML(el);

			return true;
		}

		private static XmlElement GetFirstElement(XmlElement root, string name)
		{
			XmlNodeList lst = root.GetElementsByTagName(name);
			if (lst.Count > 0)
				return (XmlElement)lst[0];
			return null;
		}

		public int getStandardBias()
		{
			return _standardBias;
		}

		public int getAdditionalDaylightBias()
		{
			return _additionalDaylightBias;
		}


		public DateTransitionRule getStandartTimeTransitionRule()
		{
			return _standartTimeTransitionRule;
		}

		public DateTransitionRule getDaylightTimeTransitionRule()
		{
			return _daylightTimeTransitionRule;
		}

		/// <summary>
		///  Converts from UTC to SP time zone.
		/// </summary>
		/// <param name="utc">the UTC date</param>
		/// <returns>the date in SP time zone</returns>
		internal DateTime FromUTC(DateTime utc)
		{
			// Example: a standard bias of -120 and a daylight bias of -60, for a date inside the
			// window, give utc plus 60 and then plus 120 minutes.
			if (_daylightTimeTransitionRule != null && _standartTimeTransitionRule != null)
			{
				DateTime startDaylight = getStartDaylightSaving(utc.Year);	// start daylight saving time (UTC)
				DateTime endDaylight = getEndDaylightSaving(utc.Year);	// end daylight saving time (UTC)
				if (inDaylightSavingTime(utc, startDaylight, endDaylight))
					utc = utc.AddMinutes(-1 * getAdditionalDaylightBias());
			}
			utc = utc.AddMinutes(-1 * getStandardBias());
			return utc;
		}

		/// <summary>
		///  Converts from SP time zone to UTC.
		/// </summary>
		/// <param name="spLocalDate">the local date in SP time zone</param>
		/// <returns>the date in UTC</returns>
		internal DateTime toUTC(DateTime spLocalDate)
		{
			// Reverses FromUTC, but the window test here is run on the local date rather than on a
			// UTC one.
			if (_daylightTimeTransitionRule != null && _standartTimeTransitionRule != null)
			{
				DateTime startDaylight = getStartDaylightSaving(spLocalDate.Year);	// start daylight saving time (UTC)
				DateTime endDaylight = getEndDaylightSaving(spLocalDate.Year);	// end daylight saving time (UTC)
				if (inDaylightSavingTime(spLocalDate, startDaylight, endDaylight))
					spLocalDate = spLocalDate.AddMinutes(getAdditionalDaylightBias());
			}

			spLocalDate = spLocalDate.AddMinutes(getStandardBias());
			return spLocalDate;
		}

		/// <summary>
		/// When start falls after end in the year, the window wraps around the year end; with an
		/// October start and an April end, a December date counts as daylight time.
		/// </summary>
		private bool inDaylightSavingTime(DateTime dt, DateTime startDaylight, DateTime endDaylight)
		{
			if (startDaylight < endDaylight)
				return dt >= startDaylight && dt <= endDaylight;
			else
				return dt >= startDaylight || dt <= endDaylight;
		}

		/// <summary>
		/// Builds the first day of the rule's month in the given year at the rule's hour and
		/// minute, and lets CalendarUtils.getNthDayOfWeek pick the day from day and dayIndex; the
		/// end date is built the same way from the standard rule.
		/// </summary>
		private DateTime getStartDaylightSaving(int year)
		{
			return CalendarUtils.getNthDayOfWeek(
				new DateTime(year,
							 _daylightTimeTransitionRule.month,
							 1,
							 _daylightTimeTransitionRule.hour,
							 _daylightTimeTransitionRule.minutes,
							 0),
				_daylightTimeTransitionRule.day,
				_daylightTimeTransitionRule.dayIndex);
		}

		private DateTime getEndDaylightSaving(int year)
		{
			return CalendarUtils.getNthDayOfWeek(new DateTime(year,
				_standartTimeTransitionRule.month,
				1,
				_standartTimeTransitionRule.hour,
				_standartTimeTransitionRule.minutes,
				0),
				_standartTimeTransitionRule.day,
				_standartTimeTransitionRule.dayIndex);
		}
	}

}
