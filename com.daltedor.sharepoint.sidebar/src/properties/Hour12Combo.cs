/*
 * Fills a time-part combo with whole hours 0 to 23 and labels each as a 12-hour value followed by
 * the locale's AM/PM string.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
	public class Hour12Combo : TimePartCombo
	{
		public Hour12Combo(org.eclipse.swt.widgets.Composite parent, int style, int initVal) : base(parent, style, initVal)
		{
		}

		protected internal override void Init()
		{
			for (int i = 0; i < 24; i++)
			{
				this.Append(i);
			}
		}

		/// <summary>
		/// Hours 12–23 take the second AM/PM string and drop by 12, and then 0 becomes 12. In
		/// English, index 0 shows "12 AM" and index 12 shows "12 PM", with no minutes or padding.
		/// </summary>
		protected internal override string getPresentation(java.lang.Integer data)
		{
			java.text.DateFormatSymbols dateFormatSymbols = new java.text.DateFormatSymbols();
			int hour = data.intValue();
			string amPm;
			if (hour >= 12)
			{
				amPm = dateFormatSymbols.getAmPmStrings()[1];
				hour += -12;
			}
			else
			{
				amPm = dateFormatSymbols.getAmPmStrings()[0];
			}
			if (!com.daltedor.common.JTextUtil.IsNullOrEmpty(amPm))
			{
				amPm = new java.lang.StringBuilder(" ").append(amPm).toString();
			}
			if (hour == 0)
			{
				hour = 12;
			}
			return new java.lang.StringBuilder().append(java.lang.Integer.toString(hour)).append(amPm).toString();
		}
	}
}
