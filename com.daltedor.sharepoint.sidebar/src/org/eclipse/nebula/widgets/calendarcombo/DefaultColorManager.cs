// Stand-in for org.eclipse.nebula.widgets.calendarcombo.DefaultColorManager (Eclipse Nebula calendar combo): the
// calendar's colours when no theme is set, taken from the display's system colours.
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace org.eclipse.nebula.widgets.calendarcombo
{
	public class DefaultColorManager : java.lang.Object, IColorManager
	{
		private static Color system(int id)
		{
			return Display.getDefault().getSystemColor(id);
		}

		public virtual Color getCalendarBorderColor() => system(SWT.COLOR_WIDGET_NORMAL_SHADOW);

		public virtual Color getCalendarHeaderColor() => system(SWT.COLOR_WIDGET_LIGHT_SHADOW);

		public virtual Color getLineColor() => system(SWT.COLOR_WIDGET_NORMAL_SHADOW);

		public virtual Color getSelectedDayColor() => system(SWT.COLOR_LIST_SELECTION);

		public virtual Color getSelectedDayBorderColor() => system(SWT.COLOR_WIDGET_DARK_SHADOW);

		public virtual Color getCalendarBackgroundColor() => system(SWT.COLOR_LIST_BACKGROUND);

		public virtual Color getDisabledDayForegroundColor() => system(SWT.COLOR_GRAY);

		public virtual Color getPreviousAndNextMonthForegroundColor() => system(SWT.COLOR_DARK_GRAY);

		public virtual Color getTextColor() => system(SWT.COLOR_LIST_FOREGROUND);

		public virtual Color getArrowColor() => system(SWT.COLOR_WIDGET_FOREGROUND);
	}
}
