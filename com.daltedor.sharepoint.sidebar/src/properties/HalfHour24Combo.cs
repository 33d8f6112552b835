/*
 * Fills a time-part combo with 48 half-hour slots and labels each in 24-hour form: the hour is the
 * index divided by 2, and an odd index adds 30 minutes.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.properties
{
	
	public class HalfHour24Combo : TimePartCombo
	{
		private string minutes00;

		private string minutes30;

		public HalfHour24Combo(org.eclipse.swt.widgets.Composite parent, int style, int initVal) : base(parent, style, initVal)
		{
			this.minutes00 = "00";
			this.minutes30 = "30";
		}

		/// <summary>
		/// Adds a zero only to single-digit hours, and only when the locale time pattern contains
		/// "hh" or "HH". For example, index 15 gives hour 7, shown as "07" under such a pattern and
		/// "7" otherwise.
		/// </summary>
		private bool isLeadingZero(java.lang.Integer val)
		{
			string timeFormatString = DateTimeConverter.getTimeFormatString(true);
			if (val.toString().Length == 1)
			{
				return timeFormatString.Contains("hh") || timeFormatString.Contains("HH");
			}
			return false;
		}

		protected internal override void Init()
		{
			for (int i = 0; i < 48; i++)
			{
				this.Append(i);
			}
		}

		protected internal override string getPresentation(java.lang.Integer data)
		{
			int hour = data.intValue();
			bool isHalf = hour % 2 == 1;
			hour /= 2;
			return new java.lang.StringBuilder().append(this.isLeadingZero(java.lang.Integer.valueOf(hour)) ? "0" : "").append(java.lang.Integer.toString(hour)).append(DateTimeConverter.getTimeSeparator()).append(isHalf ? "30" : "00").toString();
		}
	}
}
