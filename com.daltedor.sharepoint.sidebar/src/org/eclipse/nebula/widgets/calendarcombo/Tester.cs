/*
 * Standalone SWT program that opens a 200 by 400 window with a label, two CalendarCombo widgets
 * using German locale settings, and a button. The button prints the first combo's date to standard
 * error. The program runs the event loop until the window is closed, then disposes the display.
 */
using ikvm.@internal;
using ikvm.runtime;
using java.lang;
using java.util;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace org.eclipse.nebula.widgets.calendarcombo
{
	public class Tester
	{
		public Tester()
		{
		}

		public static void main(string[] args)
		{
			Display display = new Display();
			Shell shell = new Shell(display);
			((Decorations)shell).setText("Button Composite Tester");
			((Control)shell).setSize(200, 400);
			((Composite)shell).setLayout(new FillLayout());
			Composite composite = new Composite(shell, SWT.NONE);
			GridLayout layout = new GridLayout(1, true);
			composite.setLayout(layout);
			Label label = new Label(composite, SWT.NONE);
			label.setText("Test");
			CalendarCombo.jwm();
			// Only this first combo is kept, because the button's listener reads its date; the
			// second combo below is never referenced.
			CalendarCombo calendarCombo = new CalendarCombo(composite, SWT.NONE, (ISettings)new GermanSettings(), (IColorManager)null);
			CalendarCombo.jwm();
			new CalendarCombo(composite, SWT.NONE, (ISettings)new GermanSettings(), (IColorManager)null);
			Button button = new Button(composite, SWT.PUSH);
			button.setText("Check date");
			((Widget)button).addListener(SWT.Selection, new CheckDateListener(calendarCombo));
			shell.open();
			// readAndDispatch handles one pending event and returns false when none is waiting, so
			// sleep blocks until more arrive.
			while (!((Widget)shell).isDisposed())
			{
				if (!display.readAndDispatch())
				{
					display.sleep();
				}
			}
			((Device)display).dispose();
		}

		internal class CheckDateListener : Listener
		{
			private CalendarCombo combo;

			internal CheckDateListener(CalendarCombo cc)
			{
				combo = cc;
			}

			public virtual void handleEvent(org.eclipse.swt.widgets.Event @event)
			{
				// Prints the result of getDate().getTime() to standard error each time the button
				// is selected.
				java.lang.System.err.println((object)combo.getDate().getTime());
			}
		}

		/// <summary>
		/// Settings that return Locale.GERMAN and turn off keyboard navigation of the calendar;
		/// both combos in main use them.
		/// </summary>
		internal class GermanSettings : DefaultSettings
		{
			internal GermanSettings()
			{
			}

			public override Locale getLocale()
			{
				return Locale.GERMAN;
			}

			public override bool keyboardNavigatesCalendar()
			{
				return false;
			}
		}
	}
}
