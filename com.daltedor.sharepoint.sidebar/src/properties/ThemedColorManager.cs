/*
 * Supplies the colors for a calendar combo widget through the IColorManager interface. The
 * constructor resolves all ten colors once, taking either the stock defaults or stylesheet values,
 * depending on the sidebar's UseThemeColor setting. The getters only return those cached colors,
 * so a setting or stylesheet change after construction has no effect until a new instance is made.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
    using System.Runtime.CompilerServices;
    using IColorManager = org.eclipse.nebula.widgets.calendarcombo.IColorManager;
    using Color = org.eclipse.swt.graphics.Color;
    using Device = org.eclipse.swt.graphics.Device;
    using @object = java.lang.Object;
    using SidebarConfiguration = com.daltedor.configurations.SidebarConfiguration;
    using BaseConfigurationElement = com.daltedor.configurations.BaseConfigurationElement;
    using Display = org.eclipse.swt.widgets.Display;
    using CSSColorManager = com.daltedor.common.CSSColorManager;
    using DefaultColorManager = org.eclipse.nebula.widgets.calendarcombo.DefaultColorManager;
    using IKVM.Attributes;
    using System;


    /// <summary>
    /// Holds one resolved color per IColorManager getter and returns it unchanged on every call.
    /// </summary>
    public class ThemedColorManager : @object, IColorManager
    {
        /// <summary>
        /// Each of the ten color fields is assigned exactly once, in either branch of init, and is
        /// only read afterward by its matching getter.
        /// </summary>
        private Color _themeHeaderColor;

        private Color _themeBorderColor;

        private Color _themeBackgroundColor;

        private Color _themeLineColor;

        private Color _themeSelectedDayBorderColor;

        private Color _themeSelectedDayColor;

        private Color _themeTextColor;

        private Color _themeArrowColor;

        private Color _themePreviousAndNextMonthForegroundColor;

        private Color _themeDisabledDayForegroundColor;

        /// <summary>
        /// Resolves every color up front, so the getters never touch configuration or the display.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 134, 130, 137, 105 }), MethodImpl(MethodImplOptions.NoInlining)]
        public ThemedColorManager()
        {
            this.init();
        }

        [LineNumberTable(112)]
        public virtual Color getTextColor() => this._themeTextColor;

        [LineNumberTable(new byte[] { 159, 132, 98, 144, 103, 109, 109, 109, 109, 109, 109, 109, 109, 109, 146, 103,
                108, 126, 127, 8, 126, 127, 8, 126, 127, 8, 127, 0, 127, 8, 127, 8,
                158 }), MethodImpl(MethodImplOptions.NoInlining)]
        private void init()
        {
            // The themed branch is taken only when UseThemeColor reports true; any other state
            // falls through to the stock colors.
            if (!((BaseConfigurationElement)SidebarConfiguration.UseThemeColor).isTrue())
            {
                // A throwaway DefaultColorManager supplies the unthemed colors, which are copied
                // field by field so the getters return the same values it would.
                DefaultColorManager defaultColorManager = new DefaultColorManager();
                this._themeHeaderColor = defaultColorManager.getCalendarHeaderColor();
                this._themeBorderColor = defaultColorManager.getCalendarBorderColor();
                this._themeBackgroundColor = defaultColorManager.getCalendarBackgroundColor();
                this._themeLineColor = defaultColorManager.getLineColor();
                this._themeSelectedDayBorderColor = defaultColorManager.getSelectedDayBorderColor();
                this._themeSelectedDayColor = defaultColorManager.getSelectedDayColor();
                this._themeTextColor = defaultColorManager.getTextColor();
                this._themeArrowColor = defaultColorManager.getArrowColor();
                this._themePreviousAndNextMonthForegroundColor = defaultColorManager.getPreviousAndNextMonthForegroundColor();
                this._themeDisabledDayForegroundColor = defaultColorManager.getDisabledDayForegroundColor();
            }
            else
            {
                // Display.getCurrent() gives the display of the calling thread, so this branch
                // expects the constructor to run on the UI thread that will own these colors.
                Display display = Display.getCurrent();
                // Colors are looked up under the "Calendar" name, with each property key paired
                // with an RGB color created on the current display.
                CSSColorManager cSSColorManager = new CSSColorManager("Calendar");
                // For example, "header-color" is paired with RGB 32,32,32, the same value used for
                // background, selected-day border and disabled days.
                this._themeHeaderColor = cSSColorManager.getColor("header-color", new Color(display, 32, 32, 32));
                this._themeBorderColor = cSSColorManager.getColor("border-color", new Color(display, 237, 237, 237));
                this._themeBackgroundColor = cSSColorManager.getColor("background-color", new Color(display, 32, 32, 32));
                this._themeLineColor = cSSColorManager.getColor("line-color", new Color(display, 237, 237, 237));
                this._themeSelectedDayBorderColor = cSSColorManager.getColor("selected-day-border-color", new Color(display, 32, 32, 32));
                // The selected day is paired with mid grey (128,128,128), which sets it apart from
                // the dark background paired at 32,32,32.
                this._themeSelectedDayColor = cSSColorManager.getColor("selected-day-color", new Color(display, 128, 128, 128));
                // Text is read from the plain "color" key rather than a "text-color" key and is
                // paired with white, like arrows and neighbouring-month days.
                this._themeTextColor = cSSColorManager.getColor("color", new Color(display, 255, 255, 255));
                this._themeArrowColor = cSSColorManager.getColor("arrow-color", new Color(display, 255, 255, 255));
                this._themePreviousAndNextMonthForegroundColor = cSSColorManager.getColor("prev-next-month-color", new Color(display, 255, 255, 255));
                this._themeDisabledDayForegroundColor = cSSColorManager.getColor("disabled-day-color", new Color(display, 32, 32, 32));
            }
        }

        /// <summary>
        /// Each getter returns the cached field without a null check, so it yields whatever init
        /// stored.
        /// </summary>
        [LineNumberTable(72)]
        public virtual Color getCalendarBorderColor() => this._themeBorderColor;

        [LineNumberTable(77)]
        public virtual Color getCalendarHeaderColor() => this._themeHeaderColor;

        [LineNumberTable(82)]
        public virtual Color getLineColor() => this._themeLineColor;

        [LineNumberTable(87)]
        public virtual Color getSelectedDayColor() => this._themeSelectedDayColor;

        [LineNumberTable(92)]
        public virtual Color getSelectedDayBorderColor() => this._themeSelectedDayBorderColor;

        [LineNumberTable(97)]
        public virtual Color getCalendarBackgroundColor() => this._themeBackgroundColor;

        [LineNumberTable(102)]
        public virtual Color getDisabledDayForegroundColor() => this._themeDisabledDayForegroundColor;

        [LineNumberTable(107)]
        public virtual Color getPreviousAndNextMonthForegroundColor() => this._themePreviousAndNextMonthForegroundColor;

        /// <summary>
        /// Arrow color comes from "arrow-color" in the themed branch or from the default manager's
        /// getArrowColor otherwise.
        /// </summary>
        [LineNumberTable(117)]
        public virtual Color getArrowColor() => this._themeArrowColor;
    }
}
