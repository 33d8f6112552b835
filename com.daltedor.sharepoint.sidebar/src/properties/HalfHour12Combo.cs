/*
 * Fills a time-part combo with 48 half-hour slots, indexed 0 to 47, and labels each as a 12-hour
 * time followed by the locale's AM/PM string.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
	public class HalfHour12Combo : TimePartCombo
	{
		private string minutes00;

		private string minutes30;

		public HalfHour12Combo(org.eclipse.swt.widgets.Composite parent, int style, int initVal) : base(parent, style, initVal)
		{
			this.minutes00 = "00";
			this.minutes30 = "30";
		}

		protected internal override void Init()
		{
			for (int i = 0; i < 48; i++)
			{
				this.Append(i);
			}
		}

		/// <summary>
		/// Indices 0–23 take the first AM/PM string. Indices 24–47 take the second and drop by 24.
		/// Halving the index gives the hour, and an odd index gives 30 minutes. For example, index
		/// 27 → PM, 3 → hour 1 and 30 minutes. A leading space pads hours below 10.
		/// </summary>
		protected internal override string getPresentation(java.lang.Integer data)
		{
			java.text.DateFormatSymbols dateFormatSymbols = new java.text.DateFormatSymbols();
			int hour = data.intValue();
			string amPm;
			if (hour >= 24)
			{
				amPm = dateFormatSymbols.getAmPmStrings()[1];
				hour += -24;
			}
			else
			{
				amPm = dateFormatSymbols.getAmPmStrings()[0];
			}
			if (!com.daltedor.common.JTextUtil.IsNullOrEmpty(amPm))
			{
				amPm = new java.lang.StringBuilder(" ").append(amPm).toString();
			}
			bool isHalf = hour % 2 == 1;
			hour /= 2;
			// Both the :00 and :30 slots of hour 0 map to 12, so index 1 shows "12:30".
			if (hour == 0)
			{
				hour = 12;
			}
			return com.daltedor.common.JTextUtil.format("{0}{1}{2}{3}{4}", new object[]
			{
				(hour >= 10) ? "" : " ",
				java.lang.Integer.toString(hour),
				DateTimeConverter.getTimeSeparator(),
				isHalf ? "30" : "00",
				amPm
			});
		}
	}
}
