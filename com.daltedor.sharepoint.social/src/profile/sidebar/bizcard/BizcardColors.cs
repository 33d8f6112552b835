namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
    #region Imports


    using com.daltedor.sharepoint.sidebar.toolkit;

    using ikvm.lang;

    using org.eclipse.swt;
    using org.eclipse.swt.graphics;
    using org.eclipse.swt.widgets;

    #endregion

    /// <summary>
    /// The BizcardColors.
    /// </summary>
    public class BizcardColors
    {
        #region Public Fields

        /// <summary>
        /// The c o n t e n t_ t e x t.
        /// </summary>
        public static Color CONTENT_TEXT;

        /// <summary>
        /// The l i n k.
        /// </summary>
        public static Color LINK;

        /// <summary>
        /// The t i t l e_ t e x t.
        /// </summary>
        public static Color TITLE_TEXT;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once, on first use of any field. Display.getCurrent() returns null off the SWT UI
        /// thread, so the first access must come from that thread.
        /// </summary>
        static BizcardColors()
        {
            TITLE_TEXT = Colors.TITLE_TEXT;
            CONTENT_TEXT = getDisplay().getSystemColor(SWT.COLOR_DARK_GRAY);
            // A newly allocated SWT colour (RGB 67, 196, 223), unlike the system grey, which the
            // display owns.
            LINK = new Color(getDisplay(), 67, 196, 223);
        }

        #endregion

        #region Methods

        private static Display getDisplay()
        {
            // Returns null when called off a UI thread.
            return Display.getCurrent();
        }

        #endregion
    }
}
