/*
 * Declares what a calendar combo needs to draw itself: each getter returns one color for a part of
 * the calendar, and an implementation decides the palette. It also holds three pairs of shared
 * header and border colors and the skin IDs that select among them. The nested __Fields class
 * mirrors every static member for callers that cannot read interface fields.
 */
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using org.eclipse.swt.graphics;

namespace org.eclipse.nebula.widgets.calendarcombo
{
	public interface IColorManager
	{
		/// <summary>
		/// Shared static colors that __Fields mirrors below; implementations must not dispose them.
		/// </summary>
		public static readonly Color calendarBlueHeader;

		public static readonly Color calendarBlueBorder;

		public static readonly Color calendarOliveHeader;

		public static readonly Color calendarOliveBorder;

		public static readonly Color calendarSilverHeader;

		public static readonly Color calendarSilverBorder;

		/// <summary>
		/// Skin IDs: -1 applies no skin, 0 picks one at runtime, 1 to 3 pick a fixed palette.
		/// </summary>
		public const int SKIN_NONE = -1;

		public const int SKIN_AUTO_DETECT = 0;

		public const int SKIN_BLUE = 1;

		public const int SKIN_OLIVE = 2;

		public const int SKIN_SILVER = 3;

		Color getCalendarBorderColor();

		Color getCalendarHeaderColor();

		Color getLineColor();

		Color getSelectedDayColor();

		Color getSelectedDayBorderColor();

		Color getCalendarBackgroundColor();

		Color getDisabledDayForegroundColor();

		Color getPreviousAndNextMonthForegroundColor();

		Color getTextColor();

		Color getArrowColor();

		/// <summary>
		/// Each color here is copied from the interface field when __Fields is first initialized,
		/// so it holds the reference the interface field had at that moment.
		/// </summary>
		[HideFromJava]
		public static class __Fields
		{
			public static readonly Color calendarBlueHeader = IColorManager.calendarBlueHeader;

			public static readonly Color calendarBlueBorder = IColorManager.calendarBlueBorder;

			public static readonly Color calendarOliveHeader = IColorManager.calendarOliveHeader;

			public static readonly Color calendarOliveBorder = IColorManager.calendarOliveBorder;

			public static readonly Color calendarSilverHeader = IColorManager.calendarSilverHeader;

			public static readonly Color calendarSilverBorder = IColorManager.calendarSilverBorder;

			/// <summary>
			/// These are literal copies rather than references, so any change to a SKIN value above
			/// must be repeated here.
			/// </summary>
			public const int SKIN_NONE = -1;

			public const int SKIN_AUTO_DETECT = 0;

			public const int SKIN_BLUE = 1;

			public const int SKIN_OLIVE = 2;

			public const int SKIN_SILVER = 3;
		}
	}
}
