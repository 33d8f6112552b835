/*
 * Applies a host window theme that arrives as a message. It records the theme and the 2007 flag in
 * shared JUIUtil statics, picks a background colour for the workbench shell, and writes matching
 * tab background colours into the workbench preference store. aUIHandle drives the update.
 * getSpinBackground and setTabsColors both read the statics it has just set, so they must run
 * after it. Both branch through getThemeSwitchTable, which turns a Theme constant into a small
 * case number. The colours are created once in the static constructor on the default Display and
 * shared by every instance.
 */
namespace com.daltedor.sharepoint.sidebar.messaging
{
	using System.Runtime.CompilerServices;
	using com.daltedor.common;
	using com.daltedor.sharepoint.sidebar;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using ikvm.@internal;
	using java.@lang;
	using java.util.logging;
	using org.eclipse.jface.preference;
	using org.eclipse.jface.resource;
	using org.eclipse.swt.graphics;
	using org.eclipse.swt.widgets;
	using org.eclipse.ui.@internal;

	/// <summary>
	/// Overrides aUIHandle from DirectMessage.UIAsync and receives the message parameters as
	/// strings.
	/// </summary>
	public class ThemeChangedOperation2 : DirectMessage.UIAsync
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log;
		/// <summary>
		/// Fixed background colours, one per theme and Office generation. getSpinBackground chooses
		/// among them using the theme's case number and the OUTLOOK_2007 flag.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color Black2007;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color Black2010;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color Silver2007;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color Silver2010;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color Blue2007;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color Blue2010;
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Color White2015;
		/// <summary>
		/// Filled on first use by getThemeSwitchTable and indexed by Theme ordinal. Each entry
		/// holds the case number used in the switches below, and constants that get no assignment
		/// stay 0.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		private static int[] themeSwitchTable;
		/// <summary>
		/// Created on first use by getCallerId and passed to Logger.getLogger in the static
		/// constructor.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		private static CallerID callerId;

		/// <summary>
		/// msg[0] must be the exact name of a Theme constant, because Theme.valueOf throws for any
		/// other name. msg[1] must also be present, or the indexing fails.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 134, 130, 106, 105, 98, 103, 110, 103, 105,
			124, 136, 105
		})]
		protected internal override void aUIHandle(string[] msg)
		{
			Theme theme = Theme.valueOf(msg[0]);
			// A repeat of the theme already applied returns at once, so the stored OUTLOOK_2007
			// flag is also left unchanged even when msg[1] differs.
			if (theme == com.daltedor.common.JUIUtil.EMBEDDED_WINDOW_THEME)
			{
				return;
			}
			// The shared statics are set before getSpinBackground and setTabsColors run, because
			// both read these statics rather than taking parameters.
			com.daltedor.common.JUIUtil.EMBEDDED_WINDOW_THEME = theme;
			// The add-in sends the flag as "1"/"0" (MessageHandler.ToStringParams).
			com.daltedor.common.JUIUtil.OUTLOOK_2007 = com.daltedor.common.JTextUtil.isTrue(msg[1]);
			Color spinBackground = getSpinBackground();
			// Without a sidebar view the shell background is skipped, and only the tab preferences
			// below are updated.
			if (_sidebar != null)
			{
				Shell shell = _sidebar.getViewSite().getPage().getWorkbenchWindow()
					.getShell();
				shell.setBackground(spinBackground);
			}
			setTabsColors();
		}

		/// <summary>
		/// High contrast wins over any theme and uses the application background. Otherwise the
		/// theme's case number picks a pair of colours and the 2007 flag picks one of the pair. For
		/// example, Silver with OUTLOOK_2007 true gives Silver2007, which is the same Color object
		/// as Black2007 (240, 241, 242). A null theme, or a case number with no matching case,
		/// falls through to the final return.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 121, 162, 104, 137, 107, 70, 127, 6, 117,
			117, 117, 149
		})]
		public static Color getSpinBackground()
		{
			if (com.daltedor.common.JUIUtil.isHighContrast())
			{
				return com.daltedor.common.JUIUtil.getAppBackground();
			}
			if (com.daltedor.common.JUIUtil.EMBEDDED_WINDOW_THEME != null)
			{
				switch (getThemeSwitchTable()[com.daltedor.common.JUIUtil.EMBEDDED_WINDOW_THEME.ordinal()])
				{
					case 1:
						return com.daltedor.common.JUIUtil.OUTLOOK_2007 ? Black2007 : Black2010;
					case 2:
						return com.daltedor.common.JUIUtil.OUTLOOK_2007 ? Silver2007 : Silver2010;
					case 3:
						return com.daltedor.common.JUIUtil.OUTLOOK_2007 ? Blue2007 : Blue2010;
					case 4:
						return com.daltedor.common.JUIUtil.OUTLOOK_2007 ? Blue2007 : White2015;
				}
			}
			// Fallback: Blue2007 when the 2007 flag is set, otherwise Silver2010.
			return com.daltedor.common.JUIUtil.OUTLOOK_2007 ? Blue2007 : Silver2010;
		}

		/// <summary>
		/// Acts only when OUTLOOK_2007 is false. It writes one RGB value into all five workbench
		/// tab background keys, using StringConverter.asString to turn it into the preference
		/// string form. A case number with no matching case leaves the store untouched. It reads
		/// EMBEDDED_WINDOW_THEME, so aUIHandle must set that first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
		{
			159, 130, 98, 140, 107, 70, 159, 9, 127, 6,
			127, 6, 127, 6, 127, 6, 127, 6, 134, 127,
			6, 127, 6, 127, 6, 127, 6, 127, 6, 134,
			127, 6, 127, 6, 127, 6, 127, 6, 127, 6,
			134, 127, 6, 127, 6, 127, 6, 127, 6, 223,
			8
		})]
		private void setTabsColors()
		{
			IPreferenceStore preferenceStore = Workbench.getInstance().getPreferenceStore();
			if (!com.daltedor.common.JUIUtil.OUTLOOK_2007)
			{
				// Example: Black maps to case 1, so all five keys get 201, 201, 201; Blue maps to
				// case 3 and gets 241, 247, 254.
				switch (getThemeSwitchTable()[com.daltedor.common.JUIUtil.EMBEDDED_WINDOW_THEME.ordinal()])
				{
					case 2:
						preferenceStore.setValue("org.eclipse.ui.workbench.ACTIVE_NOFOCUS_TAB_BG_END",
							StringConverter.asString(new RGB(255, 255, 255)));
						preferenceStore.setValue("org.eclipse.ui.workbench.ACTIVE_TAB_BG_START", StringConverter.asString(new RGB(255,
							255, 255)));
						preferenceStore.setValue("org.eclipse.ui.workbench.ACTIVE_TAB_BG_END", StringConverter.asString(new RGB(255,
							255, 255)));
						preferenceStore.setValue("org.eclipse.ui.workbench.INACTIVE_TAB_BG_START",
							StringConverter.asString(new RGB(255, 255, 255)));
						preferenceStore.setValue("org.eclipse.ui.workbench.INACTIVE_TAB_BG_END", StringConverter.asString(new RGB(255,
							255, 255)));
						break;
					case 1:
						preferenceStore.setValue("org.eclipse.ui.workbench.ACTIVE_NOFOCUS_TAB_BG_END",
							StringConverter.asString(new RGB(201, 201, 201)));
						preferenceStore.setValue("org.eclipse.ui.workbench.ACTIVE_TAB_BG_START", StringConverter.asString(new RGB(201,
							201, 201)));
						preferenceStore.setValue("org.eclipse.ui.workbench.ACTIVE_TAB_BG_END", StringConverter.asString(new RGB(201,
							201, 201)));
						preferenceStore.setValue("org.eclipse.ui.workbench.INACTIVE_TAB_BG_START",
							StringConverter.asString(new RGB(201, 201, 201)));
						preferenceStore.setValue("org.eclipse.ui.workbench.INACTIVE_TAB_BG_END", StringConverter.asString(new RGB(201,
							201, 201)));
						break;
					case 3:
						preferenceStore.setValue("org.eclipse.ui.workbench.ACTIVE_NOFOCUS_TAB_BG_END",
							StringConverter.asString(new RGB(241, 247, 254)));
						preferenceStore.setValue("org.eclipse.ui.workbench.ACTIVE_TAB_BG_START", StringConverter.asString(new RGB(241,
							247, 254)));
						preferenceStore.setValue("org.eclipse.ui.workbench.ACTIVE_TAB_BG_END", StringConverter.asString(new RGB(241,
							247, 254)));
						preferenceStore.setValue("org.eclipse.ui.workbench.INACTIVE_TAB_BG_START",
							StringConverter.asString(new RGB(241, 247, 254)));
						preferenceStore.setValue("org.eclipse.ui.workbench.INACTIVE_TAB_BG_END", StringConverter.asString(new RGB(241,
							247, 254)));
						break;
					case 4:
						preferenceStore.setValue("org.eclipse.ui.workbench.ACTIVE_NOFOCUS_TAB_BG_END",
							StringConverter.asString(new RGB(255, 255, 255)));
						preferenceStore.setValue("org.eclipse.ui.workbench.ACTIVE_TAB_BG_START", StringConverter.asString(new RGB(255,
							255, 255)));
						preferenceStore.setValue("org.eclipse.ui.workbench.ACTIVE_TAB_BG_END", StringConverter.asString(new RGB(255,
							255, 255)));
						preferenceStore.setValue("org.eclipse.ui.workbench.INACTIVE_TAB_BG_START",
							StringConverter.asString(new RGB(255, 255, 255)));
						preferenceStore.setValue("org.eclipse.ui.workbench.INACTIVE_TAB_BG_END", StringConverter.asString(new RGB(255,
							255, 255)));
						break;
				}
			}
		}

		/// <summary>
		/// Runs the base class's ClassInit first, then creates the shared colours on the default
		/// Display. The logger is named after SideBarViewPart, not after this class.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 137, 167, 122, 127, 0, 127, 0, 107, 127,
			0, 127, 0, 127, 0, 255, 0, 55
		})]
		static ThemeChangedOperation2()
		{
			DirectMessage.UIAsync.ClassInit();

			Log = Logger.getLogger(ClassLiteral<SideBarViewPart>.Value.getName(), getCallerId());
			Black2007 = new Color(Display.getDefault(), 240, 241, 242);
			Black2010 = new Color(Display.getDefault(), 133, 133, 133);
			// Silver2007 is not a separate colour; it refers to the same Color object as
			// Black2007.
			Silver2007 = Black2007;
			Silver2010 = new Color(Display.getDefault(), 233, 237, 241);
			Blue2007 = new Color(Display.getDefault(), 227, 239, 255);
			Blue2010 = new Color(Display.getDefault(), 205, 220, 237);
			White2015 = new Color(Display.getDefault(), 255, 255, 255);
		}

		/// <summary>
		/// The method body is empty. Calling it forces the static constructor above to have run,
		/// since C# runs an explicit static constructor before any static member is used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void classInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(21)]
		public ThemeChangedOperation2()
		{
		}

		/// <summary>
		/// Builds the table on the first call and caches it in themeSwitchTable. The array length
		/// follows Theme.values(), so entries for constants not assigned below stay 0 and match no
		/// case. There is no locking, so concurrent first calls may each build a table; the tables
		/// have identical contents.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), Modifiers(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(21)]
		internal static int[] getThemeSwitchTable()
		{
			int[] cached = ThemeChangedOperation2.themeSwitchTable;
			if (cached != null)
			{
				return cached;
			}
			int[] table = new int[Theme.values().Length];
			// Each assignment has its own handler, so a NoSuchFieldError for one missing constant
			// leaves only that entry at 0. Any other exception is rethrown.
			try
			{
				table[Theme.Black.ordinal()] = 1;
			}
			catch (global::System.Exception ex)
			{
				if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			try
			{
				table[Theme.Blue.ordinal()] = 3;
			}
			catch (global::System.Exception ex)
			{
				if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			try
			{
				table[Theme.Silver.ordinal()] = 2;
			}
			catch (global::System.Exception ex)
			{
				if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			try
			{
				table[Theme.White.ordinal()] = 5;
			}
			catch (global::System.Exception ex)
			{
				if (ByteCodeHelper.MapException<NoSuchFieldError>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
			ThemeChangedOperation2.themeSwitchTable = table;
			return table;
		}

		/// <summary>
		/// Creates one ThemeCallerID on first use and returns the cached instance afterwards; there
		/// is no locking.
		/// </summary>
		internal static CallerID getCallerId()
		{
			if (ThemeChangedOperation2.callerId == null)
			{
				ThemeChangedOperation2.callerId = new ThemeChangedOperation2.ThemeCallerID();
			}
			return ThemeChangedOperation2.callerId;
		}

		/// <summary>
		/// An empty subclass; its instance is the value passed to Logger.getLogger.
		/// </summary>
		private sealed class ThemeCallerID : CallerID
		{
		}
	}
}
