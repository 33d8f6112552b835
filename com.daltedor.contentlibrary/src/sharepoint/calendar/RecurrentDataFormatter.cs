/*
 * Renders recurrence data in two forms: an XML rule document, and localized display text built
 * from DisplayStrings resources. toXML creates a fresh XmlDocument in the doc field, and the
 * element builders create their nodes from it, so those builders only work after toXML has set
 * doc. The document nests a firstDayOfWeek element, a repeat element holding one pattern element,
 * and an end element under rule inside recurrence. Text output uses the current culture's date and
 * time patterns.
 */
using System;
using System.Text;
using System.Xml;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.calendar
{
	public class RecurrentDataFormatter
	{
		private RecurrentData _recData;

		/// <summary>
		/// Shared by the private create methods and replaced on every toXML call.
		/// </summary>
		private XmlDocument doc;

		public RecurrentDataFormatter(RecurrentData data)
		{
			_recData = data;
		}

		/// <summary>
		/// createPatternElement throws for a pattern outside the four known kinds, so no partial
		/// document is returned in that case.
		/// </summary>
		public XmlDocument toXML()
		{
			doc = new XmlDocument();
			XmlElement recElem = doc.CreateElement("recurrence");
			doc.AppendChild(recElem);
			XmlElement ruleElem = doc.CreateElement("rule");
			recElem.AppendChild(ruleElem);
			ruleElem.AppendChild(createFirstDayOfWeek());
			XmlElement repElem = doc.CreateElement("repeat");
			ruleElem.AppendChild(repElem);
			repElem.AppendChild(createPatternElement());

			ruleElem.AppendChild(createEndPattern());

			return doc;
		}

		/// <summary>
		/// Picks a format string per pattern. Daily gives weekday-only, every single day, or every
		/// N days. Weekly uses separate strings for frequency 1 and for other frequencies, both
		/// given the frequency and the comma-separated day list. Monthly and yearly use a fixed day
		/// of the month when getDayInMonth is positive, otherwise the nth-day wording. Any pattern
		/// that is not daily, weekly or monthly takes the yearly branch.
		/// </summary>
		public String getShortDescription()
		{
			switch (_recData.getPattern())
			{
				case RecurrencePattern.DAILY:
					{
						if (_recData.isOnWeekDays()) return DisplayStrings.Cal_DailyEveryWeekday;
						if (_recData.getFrequencey() == 1) return DisplayStrings.Cal_DailyEveryOneDay;
						return String.Format(DisplayStrings.Cal_DailyEveryDay, _recData.getFrequencey());
					}
				case RecurrencePattern.WEEKLY:
					{
						if (_recData.getFrequencey() == 1)
							return String.Format(
								DisplayStrings.Cal_EveryWeek, _recData.getFrequencey(), getDisplayedDaysList(_recData.getDaysInWeek()));
						return String.Format(
							DisplayStrings.Cal_Weekly, _recData.getFrequencey(), getDisplayedDaysList(_recData.getDaysInWeek()));
					}
				case RecurrencePattern.MONTHLY:
					{
						if (_recData.getDayInMonth() > 0)
						{
							//case MONTHLY 
							if (_recData.getFrequencey() == 1) return
								String.Format(DisplayStrings.Cal_MonthlyEveryMonth, _recData.getFrequencey(), _recData.getDayInMonth());
							return String.Format(
								DisplayStrings.Cal_Monthly, _recData.getFrequencey(), _recData.getDayInMonth());

						}

						if (_recData.getFrequencey() == 1) return
							String.Format(DisplayStrings.Cal_MonthlyByDayEveryMonth, getDisplayNthPattern(), getDisplayDayRecurence(), _recData.getFrequencey());
						return String.Format(
							DisplayStrings.Cal_MonthlyByDay, getDisplayNthPattern(), getDisplayDayRecurence(), _recData.getFrequencey());

					}
				default:
					{
						//case YARELY
						if (_recData.getDayInMonth() > 0) return String.Format(
							DisplayStrings.Cal_Yearly, getDisplayMonthInYear(), _recData.getDayInMonth());
						return String.Format(
							DisplayStrings.Cal_YearlyByDay, getDisplayNthPattern(), getDisplayDayRecurence(), getDisplayMonthInYear());
					}
			}
		}

		/// <summary>
		/// Appends the effective start date to the short description, then an until date unless the
		/// rule repeats forever. For END_TIME the until date is the rule's end date (moved to UTC
		/// for all-day events); otherwise it is eventEndTime. Timed events also get their start
		/// time, followed by a to time taken from the duration argument when it differs from the
		/// start, or the at wording when the two are equal.
		/// </summary>
		public String getLongDescription(bool allDay, DateTime eventStartTime, DateTime eventEndTime, DateTime duration)
		{
			String shortDescription = getShortDescription();

			String longDescription = shortDescription + " " + DisplayStrings.Cal_effective + " " + eventStartTime.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);

			if (!(_recData.getStopMethod() == StopRecurrentMethod.REPEAT_FOREVER))
			{
				DateTime end;
				if (_recData.getStopMethod() == StopRecurrentMethod.END_TIME)
				{
					if (allDay)
						end = _recData.getEndDate().ToUniversalTime();
					else
						end = _recData.getEndDate();
				}
				else
					end = eventEndTime;
				longDescription = longDescription + " " + DisplayStrings.Cal_until + " " + end.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
			}
			if (!allDay)
			{
				if (!eventStartTime.Equals(duration))
					longDescription += " " + DisplayStrings.Cal_from + " ";
				else
					longDescription += " " + DisplayStrings.Cal_at + " ";

				longDescription += eventStartTime.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern);
				if (!eventStartTime.Equals(duration))
					longDescription += " " + DisplayStrings.Cal_to + " " + duration.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortTimePattern);
			}

			return longDescription;
		}

		/// <summary>
		/// Joins the labels of selected days in DayOfWeek order, Sunday first, separated by a comma
		/// and a space; first turns true after the first label is written. For example, Monday and
		/// Wednesday selected give those two labels with one separator.
		/// </summary>
		private String getDisplayedDaysList(bool[] daysInWeek)
		{
			StringBuilder days = new StringBuilder();
			bool first = false;
			for (int i = 0; i < daysInWeek.Length; i++)
			{
				if (daysInWeek[i])
				{
					if (first)
						days.Append(", ");
					days.Append(getDisplayDayOfWeek((DayOfWeek)i));
					first = true;
				}
			}
			return days.ToString();
		}

		/// <summary>
		/// Months 1 to 12 map to their resources; any other value throws.
		/// </summary>
		private String getDisplayMonthInYear()
		{
			switch (_recData.getMonthInYear())
			{
				case 1: return DisplayStrings.MonthOfYear1;
				case 2: return DisplayStrings.MonthOfYear2;
				case 3: return DisplayStrings.MonthOfYear3;
				case 4: return DisplayStrings.MonthOfYear4;
				case 5: return DisplayStrings.MonthOfYear5;
				case 6: return DisplayStrings.MonthOfYear6;
				case 7: return DisplayStrings.MonthOfYear7;
				case 8: return DisplayStrings.MonthOfYear8;
				case 9: return DisplayStrings.MonthOfYear9;
				case 10: return DisplayStrings.MonthOfYear10;
				case 11: return DisplayStrings.MonthOfYear11;
				case 12: return DisplayStrings.MonthOfYear12;
				default:
					{
						throw new Exception("Invalid month of year " + _recData.getMonthInYear());
					}
			}
		}

		/// <summary>
		/// Only the five known nth values have labels; anything else throws.
		/// </summary>
		private String getDisplayNthPattern()
		{
			switch (_recData.getNthPattern())
			{

				case DayIndexPattern.first: return DisplayStrings.Cal_First;
				case DayIndexPattern.second: return DisplayStrings.Cal_Second;
				case DayIndexPattern.third: return DisplayStrings.Cal_Third;
				case DayIndexPattern.fourth: return DisplayStrings.Cal_Fourth;
				case DayIndexPattern.last: return DisplayStrings.Cal_Last;
				default:
					{
						throw new Exception("Can not display pattern");
					}
			}
		}

		/// <summary>
		/// Checks every day first, then weekdays, then weekend, then falls back to the first
		/// selected single day; returns an empty string when no day is selected.
		/// </summary>
		private String getDisplayDayRecurence()
		{
			if (_recData.isOnEveryDay()) return DisplayStrings.Cal_Day;
			else if (_recData.isOnWeekDays()) return DisplayStrings.Cal_WeekDay;
			else if (_recData.isOnWeekend()) return DisplayStrings.Cal_WeekendDay;
			else
			{
				bool[] days = _recData.getDaysInWeek();
				for (int i = 0; i < days.Length; i++)
					if (days[i]) return getDisplayDayOfWeek((DayOfWeek)i);
			}
			return "";
		}

		/// <summary>
		/// Maps Sunday to DayOfWeek1 through Saturday to DayOfWeek7; the default branch covers
		/// Saturday.
		/// </summary>
		private String getDisplayDayOfWeek(DayOfWeek day)
		{
			switch (day)
			{
				case DayOfWeek.Sunday: return DisplayStrings.DayOfWeek1;
				case DayOfWeek.Monday: return DisplayStrings.DayOfWeek2;
				case DayOfWeek.Tuesday: return DisplayStrings.DayOfWeek3;
				case DayOfWeek.Wednesday: return DisplayStrings.DayOfWeek4;
				case DayOfWeek.Thursday: return DisplayStrings.DayOfWeek5;
				case DayOfWeek.Friday: return DisplayStrings.DayOfWeek6;
				default: //DayOfWeek.Saturday:
					return DisplayStrings.DayOfWeek7;
			}

		}


		/// <summary>
		/// Writes the week start as a two-letter code from convertDayOfWeek.
		/// </summary>
		private XmlElement createFirstDayOfWeek()
		{
			XmlElement firstDayOfWeekExpander = doc.CreateElement("firstDayOfWeek");
			firstDayOfWeekExpander.InnerText = convertDayOfWeek(_recData.getFirstDayOfWeek());
			return firstDayOfWeekExpander;
		}

		private XmlElement createPatternElement()
		{
			switch (_recData.getPattern())
			{
				case RecurrencePattern.DAILY:
					{
						return createDailyPattern();
					}
				case RecurrencePattern.WEEKLY:
					{
						return createWeeklyPattern();
					}
				case RecurrencePattern.MONTHLY:
					{
						return createMonthlyPattern();
					}
				case RecurrencePattern.YEARLY:
					{
						return createYearlyPattern();
					}
				default:
					throw new Exception("Unknown recurrence pattern");
			}
		}

		/// <summary>
		/// Weekday-only recurrence is written as weekday=TRUE and carries no frequency. Otherwise
		/// dayFrequency holds the number of days, for example 3 for every third day.
		/// </summary>
		private XmlElement createDailyPattern()
		{
			XmlElement daily = doc.CreateElement("daily");
			if (_recData.isOnWeekDays())
				daily.SetAttribute("weekday", "TRUE");
			else
				daily.SetAttribute("dayFrequency", _recData.getFrequencey().ToString());
			return daily;
		}

		/// <summary>
		/// Writes one attribute per selected day, named by its two-letter code (for example mo=TRUE
		/// and we=TRUE), plus weekFrequency.
		/// </summary>
		private XmlElement createWeeklyPattern()
		{
			XmlElement weekly = doc.CreateElement("weekly");
			for (int i = 0; i < _recData.getDaysInWeek().Length; i++)
				if (_recData.getDaysInWeek()[i])
					weekly.SetAttribute(convertDayOfWeek((DayOfWeek)i), "TRUE");
			weekly.SetAttribute("weekFrequency", _recData.getFrequencey().ToString());

			return weekly;
		}

		/// <summary>
		/// A positive day in month gives a monthly element with monthFrequency and day. Otherwise
		/// monthlyByDay lists the selected days, at most one of day, weekend_day or weekday in that
		/// priority, weekdayOfMonth as the enum member's name, and monthFrequency.
		/// </summary>
		private XmlElement createMonthlyPattern()
		{
			XmlElement monthly = null;
			if (_recData.getDayInMonth() > 0)
			{
				monthly = doc.CreateElement("monthly");
				monthly.SetAttribute("monthFrequency", _recData.getFrequencey().ToString());
				monthly.SetAttribute("day", _recData.getDayInMonth().ToString());
			}
			else
			{
				monthly = doc.CreateElement("monthlyByDay");
				for (int i = 0; i < _recData.getDaysInWeek().Length; i++)
					if (_recData.getDaysInWeek()[i])
						monthly.SetAttribute(convertDayOfWeek((DayOfWeek)i), "TRUE");
				if (_recData.isOnEveryDay())
					monthly.SetAttribute("day", "TRUE");
				else if (_recData.isOnWeekend())
					monthly.SetAttribute("weekend_day", "TRUE");
				else if (_recData.isOnWeekDays())
					monthly.SetAttribute("weekday", "TRUE");
				monthly.SetAttribute("weekdayOfMonth", _recData.getNthPattern().ToString());
				monthly.SetAttribute("monthFrequency", _recData.getFrequencey().ToString());


			}

			return monthly;
		}

		/// <summary>
		/// Mirrors the monthly layout with yearFrequency and an added month attribute; yearlyByDay
		/// uses the same day flags and the same weekdayOfMonth naming.
		/// </summary>
		private XmlElement createYearlyPattern()
		{
			XmlElement yearly = null;
			if (_recData.getDayInMonth() > 0)
			{
				yearly = doc.CreateElement("yearly");
				yearly.SetAttribute("yearFrequency", _recData.getFrequencey().ToString());
				yearly.SetAttribute("month", _recData.getMonthInYear().ToString());
				yearly.SetAttribute("day", _recData.getDayInMonth().ToString());
			}
			else
			{
				yearly = doc.CreateElement("yearlyByDay");
				yearly.SetAttribute("yearFrequency", _recData.getFrequencey().ToString());
				for (int i = 0; i < _recData.getDaysInWeek().Length; i++)
					if (_recData.getDaysInWeek()[i])
						yearly.SetAttribute(convertDayOfWeek((DayOfWeek)i), "TRUE");
				if (_recData.isOnEveryDay())
					yearly.SetAttribute("day", "TRUE");
				else if (_recData.isOnWeekend())
					yearly.SetAttribute("weekend_day", "TRUE");
				else if (_recData.isOnWeekDays())
					yearly.SetAttribute("weekday", "TRUE");
				yearly.SetAttribute("weekdayOfMonth", _recData.getNthPattern().ToString());
				yearly.SetAttribute("month", _recData.getMonthInYear().ToString());
			}

			return yearly;
		}



		/// <summary>
		/// NUM_INSTANCES_LIMIT writes repeatInstances with the count, and REPEAT_FOREVER writes a
		/// repeatForever element. Every other stop method is treated as an end date and written as
		/// windowEnd in ISO 8601 form.
		/// </summary>
		private XmlElement createEndPattern()
		{
			XmlElement endPattern = null;
			if (_recData.getStopMethod() == StopRecurrentMethod.NUM_INSTANCES_LIMIT)
			{
				endPattern = doc.CreateElement("repeatInstances");
				endPattern.InnerText = _recData.getNumberOfInstances().ToString();
			}
			else if (_recData.getStopMethod() == StopRecurrentMethod.REPEAT_FOREVER)
			{
				endPattern = doc.CreateElement("repeatForever");
				endPattern.InnerText = "FALSE";

			}
			else
			{//StopRecurrentMethod.END_TIME
				endPattern = doc.CreateElement("windowEnd");
				endPattern.InnerText = com.daltedor.utils.Utils.formatDateTimeInISO8601(_recData.getEndDate());
			}
			return endPattern;
		}

		/// <summary>
		/// Two-letter codes used both as attribute names and as the firstDayOfWeek text.
		/// </summary>
		private String convertDayOfWeek(DayOfWeek day)
		{
			switch (day)
			{
				case DayOfWeek.Sunday: return "su";
				case DayOfWeek.Monday: return "mo";
				case DayOfWeek.Tuesday: return "tu";
				case DayOfWeek.Wednesday: return "we";
				case DayOfWeek.Thursday: return "th";
				case DayOfWeek.Friday: return "fr";
				case DayOfWeek.Saturday: return "sa";
				default:
					throw new Exception();

			}
		}


	}
}
